/*
 * Ambient discovery reply. Function is set to the ambient-discovery type, and Result starts as an
 * empty list of AmbientResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ParamItem;

namespace Comm.IPConnector.Response {
    public class AmbientDiscoveryResponse : IPConnectorResponse {
        public List<AmbientResult> Result { get; set; }

        public AmbientDiscoveryResponse () {
            Function = (RequestTypes.RQ_AMBIENT_DISCOVERY);
            Result = new List<AmbientResult> ();
        }
    }
}
