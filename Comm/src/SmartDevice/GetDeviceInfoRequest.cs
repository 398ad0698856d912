/*
 * Pairs the getdeviceinfo request with its reply. The reply carries a configuration status string
 * and a nested device object whose properties map one-to-one onto the snake_case and lower-case
 * keys the device sends.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class GetDeviceInfoRequest : Request
    {
        public override string Function => "getdeviceinfo";
    }

    public class GetDeviceInfoResponse : Response
    {
        /// <summary>
        /// Nested, so it can be named only through GetDeviceInfoResponse.
        /// </summary>
        public class DeviceInfoResponse
        {
            [JsonProperty("actuator_name")]
            public string ActuatorName { get; set; }

            [JsonProperty("actuator_type")]
            public string ActuatorType { get; set; }

            [JsonProperty("language")]
            public string Language { get; set; }

            /// <summary>
            /// Left null when the key is absent; no empty array is created.
            /// </summary>
            [JsonProperty("available_languages")]
            public string[] AvailableLanguages { get; set; }

            [JsonProperty("timezone")]
            public string TimeZone { get; set; }

            /// <summary>
            /// An int, so an absent key yields 0 rather than null.
            /// </summary>
            [JsonProperty("timezone_ver")]
            public int TimeZoneVer { get; set; }

            [JsonProperty("mobileoperator")]
            public string MobileOperator { get; set; }

            [JsonProperty("apn")]
            public string APN { get; set; }

            [JsonProperty("roaming")]
            public string Roaming { get; set; }

            [JsonProperty("ssid")]
            public string SSID { get; set; }
        }

        [JsonProperty("configstatus")]
        public string ConfigStatus { get; set; }

        [JsonProperty("device")]
        public DeviceInfoResponse Device  { get; set; }
    }
}
