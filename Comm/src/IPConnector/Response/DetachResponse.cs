/*
 * Detach reply. Function is set to the detach type, and Result starts as an empty Result list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class DetachResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public DetachResponse () {
            Function = RequestTypes.RQ_DETACH;
            Result = new List<Result> ();
        }

    }
}
