/*
 * Do-action reply. Function is set to the do-action type, and Result starts as an empty Result
 * list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class DoActionResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public DoActionResponse () {
            Function = RequestTypes.RQ_DOACTION;
            Result = new List<Result> ();
        }

    }
}
