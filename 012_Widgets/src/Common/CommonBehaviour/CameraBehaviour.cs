using Comm.Log;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Call behaviour of a camera view: the outgoing-call page gives it the camera panels, and
    /// closing ends the engine's video session.
    /// </summary>
    public class CameraBehaviour : ICallBehavior
    {
        public void CloseCall()
        {
            DratazaManager.GetDratazaEngine().TerminateAllCalls();
            LogBroker.Instance.TraceDebug("camera view closed");
        }
    }
}
