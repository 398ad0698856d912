/*
 * System function discovery reply. Function is set to the SF discovery type, and Result starts as
 * an empty list of SFResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class SFDiscoveryResponse : IPConnectorResponse {
        public List<SFResult> Result { get; set; }
        public SFDiscoveryResponse () {
            Function = RequestTypes.RQ_SF_DISCOVERY;
            Result = new List<SFResult> ();
        }
    }
}
