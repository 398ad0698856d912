/*
 * Keepalive reply. Function is set to the keepalive type, and Result starts as an empty Result
 * list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class KeepaliveResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public KeepaliveResponse () {
            Function = RequestTypes.RQ_KEEPALIVE;
            Result = new List<Result> ();
        }

    }
}
