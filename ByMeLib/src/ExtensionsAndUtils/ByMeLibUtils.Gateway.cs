using System.Linq;
using ByMeLib.Connections;

namespace ByMeLib.ExtensionsAndUtils
{
    /// <summary>
    /// Gateway look-ups and the end of a configuration flow, as the integration pages call them.
    /// </summary>
    public static partial class ByMeLibUtils
    {
        /// <summary>
        /// The connected gateway with this uid, or null when it is not connected.
        /// </summary>
        public static IpcClient GetConnectedDomoticGw(this string gatewayUid) =>
            ConnectionSetupService.Instance.ConnectedGateways.ToList().FirstOrDefault(g => g.Duid == gatewayUid);

        /// <summary>
        /// A configuration the gateway accepted ends the flow: the app goes back home.
        /// </summary>
        public static void ConfigurationCompletedCmd(bool execPopToRoot) =>
            NavigationManager.NavigationManager.Instance.GoHome(execPopToRoot);
    }
}
