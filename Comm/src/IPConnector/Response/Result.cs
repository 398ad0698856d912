/*
 * Memberless base class for the result entries that replies carry in their Result lists.
 */
namespace Comm.IPConnector.Response {
    public class Result {
        public Result () { }
    }
}
