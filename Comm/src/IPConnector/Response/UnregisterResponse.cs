/*
 * Unregister reply, declared without an access modifier and so internal to its assembly. Function
 * is set to the unregister type, and Result starts empty.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    class UnregisterResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public UnregisterResponse () {
            Function = RequestTypes.RQ_UNREGISTER;
            Result = new List<Result> ();
        }

    }
}
