using Comm.SIP;
using Xamarin.Forms;

namespace Widgets.Common
{
    /// <summary>
    /// The video/SIP engine of the platform, through the manager the platform registers.
    /// </summary>
    public static class DratazaManager
    {
        public static IDratazaEngine GetDratazaEngine() => DependencyService.Get<IDratazaManager>().GetDratazaEngine();
    }
}
