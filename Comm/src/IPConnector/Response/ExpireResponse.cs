/*
 * Expire reply, built by RequestBuilder.ExpireResponse. Function is set to the expire type, and
 * Result starts empty.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class ExpireResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }

        public ExpireResponse () {
            Function = RequestTypes.RQ_EXPIRE;
            Result = new List<Result> ();
        }
    }
}
