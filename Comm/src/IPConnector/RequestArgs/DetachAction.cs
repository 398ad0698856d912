/*
 * Six detach options, numbered implicitly 0 to 5 in declaration order.
 */
namespace Comm.IPConnector.RequestArgs
{
    public enum DetachAction
    {
        Logout,
        Remove,
        NONE,
        ON_DEMAND,
        StopStream,
        closing
    }
}
