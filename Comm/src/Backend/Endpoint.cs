using System;
using System.Threading.Tasks;

namespace Comm.Backend
{
    /// <summary>
    /// Addresses of the cloud backend. The host is a setting: the BYME_CLOUD_SERVER environment
    /// variable, this machine when it is not set.
    /// </summary>
    public static class Endpoint
    {
        public static readonly string Server = Environment.GetEnvironmentVariable("BYME_CLOUD_SERVER") ?? "localhost";

        private static string BaseUrl => "https://" + Server;

        public static string CheckConnectivityUrl => BaseUrl + "/";

        public static string FdroidXmlPath => BaseUrl + "/fdroid/repo/index.xml";

        public static string PingUrl() => BaseUrl + "/ping";

        /// <summary>The sign-in's OAuth2 token endpoint.</summary>
        public static string TokenUrl => BaseUrl + "/oauth2/token";

        public static string SendHistoricalData(string plantUid, string serialNumber) =>
            $"{BaseUrl}/plants/{plantUid}/devices/{serialNumber}/historicaldata";

        /// <summary>
        /// The cloud relays a gateway's websocket under the gateway's device UUID.
        /// </summary>
        public static Task<string> WebSocketUrlAsync(string duid) =>
            Task.FromResult($"wss://{Server}/ws/{duid}");
    }
}
