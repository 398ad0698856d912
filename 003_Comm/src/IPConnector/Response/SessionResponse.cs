using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    /// <summary>
    /// Session reply; its result carries the communication settings from the gateway.
    /// </summary>
    public class SessionResponse : IPConnectorResponse {
        public List<SessionResult> Result { get; set; }
        public SessionResponse () {
            Function = RequestTypes.RQ_SESSION;
            Result = new List<SessionResult> ();
        }

    }
}
