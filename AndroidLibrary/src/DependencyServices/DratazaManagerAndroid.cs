using Comm.SIP;
using Drataza.Android;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.DratazaManagerAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// The shared code's access point to the app's one video/SIP engine (DratazaEngine.Instance) and
    /// its messenger to the video gateway.
    /// </summary>
    public class DratazaManagerAndroid : IDratazaManager
    {
        public IDratazaEngine GetDratazaEngine() => DratazaEngine.Instance;

        public IDratazaMessenger GetDratazaMessenger() => DratazaMessenger.Instance;
    }
}
