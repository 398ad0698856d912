/*
 * Contract with a single CloseCall method for ending a call.
 */
using ByMeLib.DataModel;

namespace Widgets.Common
{
    public interface ICallBehavior
    {
        void CloseCall();
    }
}
