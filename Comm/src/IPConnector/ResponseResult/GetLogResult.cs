/*
 * One log entry of a get-log reply, with a long Timestamp, level, role, category and dictionary
 * key. Its Params object is not created here and stays null unless set.
 */
using Comm.IPConnector.ParamsItem;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class GetLogResult : Result {
        public long Timestamp { get; set; }
        public string Level { get; set; }
        public string Role { get; set; }
        public string Category { get; set; }
        public string Dictkey { get; set; }
        public LogParams Params { get; set; }
    }
}
