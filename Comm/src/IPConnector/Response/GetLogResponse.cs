/*
 * Get-log reply. Function is set to the get-log type, and Result starts as an empty list of
 * GetLogResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class GetLogResponse : IPConnectorResponse {
        public List<GetLogResult> Result { get; set; }

        public GetLogResponse () {
            Function = RequestTypes.RQ_GETLOG;
            Result = new List<GetLogResult> ();
        }
    }
}
