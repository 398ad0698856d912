/*
 * Memberless base class that most of the request argument types derive from.
 */
using Comm.IPConnector.RequestArgs;

namespace Comm.IPConnector {
    public class ArgItem {
        public ArgItem () { }
    }
}
