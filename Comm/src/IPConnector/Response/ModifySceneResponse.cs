/*
 * Modify-scene reply. Function is set to the modify-scene type, and Result starts as an empty
 * Result list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class ModifySceneResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public ModifySceneResponse () {
            Function = RequestTypes.RQ_MODIFYSCENE;
            Result = new List<Result> ();
        }

    }
}
