using Comm.SIP;
using Drataza.Android;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.DratazaManagerAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// The shared code's access point to the app's one video/SIP engine (DratazaEngine.Instance).
    /// </summary>
    public class DratazaManagerAndroid : IDratazaManager
    {
        public IDratazaEngine GetDratazaEngine() => DratazaEngine.Instance;

        /// <summary>
        /// No messenger to the video gateway exists on the Android side yet: null, which the callers
        /// that check it take as "nothing to send".
        /// </summary>
        public IDratazaMessenger GetDratazaMessenger() => null;
    }
}
