/*
 * Create-scene reply. Function is set to the create-scene type, and Result starts as an empty list
 * of CreateSceneResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class CreateSceneResponse : IPConnectorResponse {
        public List<CreateSceneResult> Result { get; set; }
        public CreateSceneResponse () {
            Function = RequestTypes.RQ_CREATESCENE;
            Result = new List<CreateSceneResult> ();
        }
    }
}
