/*
 * Change-status reply whose Function is fixed by the constructor.
 * RequestBuilder.ChangeStatusResponse fills its routing, error and message id.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class ChangeStatusResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }

        public ChangeStatusResponse () {
            Function = RequestTypes.RQ_CHANGE_STATUS;
            Result = new List<Result> ();
        }
    }
}
