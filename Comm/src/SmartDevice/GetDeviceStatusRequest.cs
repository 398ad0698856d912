/*
 * Pairs the getdevicestatus request with a reply that groups status into nested objects for
 * connection state, firmware update progress and device settings, alongside flat configuration and
 * document status strings. Each nested class mirrors one JSON object. Hyphenated keys such as
 * fw-update can only be matched through JsonProperty, because they are not valid C# names.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class GetDeviceStatusRequest : Request
    {
        public override string Function => "getdevicestatus";
    }

    public class GetDeviceStatusResponse : Response
    {
        public class ConnectionStatusResponse
        {
            [JsonProperty("network")]
            public string Network { get; set; }

            [JsonProperty("cloud")]
            public string Cloud { get; set; }
        }

        /// <summary>
        /// Local and remote versions are kept as strings, so no version comparison happens here.
        /// </summary>
        public class FirmwareUpdateResponse
        {
            [JsonProperty("status")]
            public string Status { get; set; }

            [JsonProperty("local-version")]
            public string LocalVersion { get; set; }

            [JsonProperty("remote-version")]
            public string RemoteVersion { get; set; }

            /// <summary>
            /// An int, so a reply without download-perc reads as 0 percent.
            /// </summary>
            [JsonProperty("download-perc")]
            public int DownloadPercentage { get; set; }

        }

        public class DeviceResponse
        {
            [JsonProperty("language")]
            public string Language { get; set; }

            [JsonProperty("amazon")]
            public string Amazon { get; set; }
        }

        [JsonProperty("configstatus")]
        public string ConfigStatus { get; set; }

        [JsonProperty("confdocstatus")]
        public string ConfDocStatus { get; set; }

        [JsonProperty("connectionstatus")]
        public ConnectionStatusResponse ConnectionStatus { get; set; }

        [JsonProperty("fw-update")]
        public FirmwareUpdateResponse FirmwareUpdate { get; set; }

        [JsonProperty("device")]
        public DeviceResponse Device { get; set; }
    }
}
