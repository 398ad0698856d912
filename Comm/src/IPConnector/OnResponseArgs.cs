/*
 * Event data for one received reply. OutcomeArgs reads through the reply's outcome and is null
 * when Response or that outcome is null.
 */
using System;
namespace Comm.IPConnector {
    public class OnResponseArgs : EventArgs {
        public IPConnectorResponse Response { get; private set; }
        public string StoredToken { get; set; }
        public OutcomeArgs OutcomeArgs => Response?.OutcomeNotificationArgs?.OutcomeArgs;
        public OnResponseArgs (IPConnectorResponse response) {
            Response = response;
        }
    }
}
