/*
 * Modify-app-info reply. Function is set to its request type, and Result starts as an empty string
 * list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class ModifyAppInfoResponse : IPConnectorResponse {
        public List<string> Result { get; set; }
        public ModifyAppInfoResponse () {
            Function = RequestTypes.RQ_MODIFYAPPINFO;
            Result = new List<string> ();
        }
    }
}
