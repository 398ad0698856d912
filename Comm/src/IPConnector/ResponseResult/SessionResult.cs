/*
 * Session reply entry holding the server communication settings and a token string.
 */
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class SessionResult : Result {
        public CommunicationServerArgs Communication { get; set; }
        public string Token { get; set; }
    }
}
