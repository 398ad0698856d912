/*
 * Modify-app-content reply. Function is set to its request type, and Result starts as an empty
 * string list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class ModifyAppContentResponse : IPConnectorResponse {
        public List<string> Result { get; set; }
        public ModifyAppContentResponse () {
            Function = RequestTypes.RQ_MODIFYAPPCONTENT;
            Result = new List<string> ();
        }
    }
}
