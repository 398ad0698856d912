/*
 * ArgItem with two integer fields, reason and value, both defaulting to 0.
 */
namespace Comm.IPConnector.RequestArgs {
    public class ExpireArgs : ArgItem {
        public int reason { get; set; }
        public int value { get; set; }

    }
}
