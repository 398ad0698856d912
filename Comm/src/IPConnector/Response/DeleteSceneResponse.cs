/*
 * Delete-scene reply. Function is set to the delete-scene type, and Result starts as an empty
 * Result list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class DeleteSceneResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public DeleteSceneResponse () {
            Function = RequestTypes.RQ_DELETESCENE;
            Result = new List<Result> ();
        }

    }
}
