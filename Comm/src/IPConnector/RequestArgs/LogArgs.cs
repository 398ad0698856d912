/*
 * Log query filter filled unchanged by RequestBuilder.GetLog. Levels and Categories are not
 * created here and stay null unless set.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.RequestArgs {
    public class LogArgs : ArgItem {
        public List<string> Levels { get; set; }
        public List<string> Categories { get; set; }
        public long From { get; set; }
        public long To { get; set; }
        public int Count { get; set; }
        public int Skip { get; set; }
    }
}
