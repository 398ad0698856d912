/*
 * Get-status reply. Function is set to the get-status type, and Result starts as an empty list of
 * GetStatusResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class GetStatusResponse : IPConnectorResponse {
        public List<GetStatusResult> Result { get; set; }
        public GetStatusResponse () {
            Function = RequestTypes.RQ_GET_STATUS;
            Result = new List<GetStatusResult> ();
        }
    }
}
