/*
 * Attach reply. Function is set to the attach type, and Result starts as an empty list of
 * GatewayResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class AttachResponse : IPConnectorResponse {
        public List<GatewayResult> Result { get; set; }
        public AttachResponse () {
            Function = (RequestTypes.RQ_ATTACH);
            Result = new List<GatewayResult> ();
        }
    }
}
