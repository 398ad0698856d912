/*
 * Request that sends an SSID and password under the keys SSID and password, with a reply exposing
 * an error string.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class SetWiFiConfigRequest : Request
    {
        [JsonProperty("function")]
        public override string Function => "setwificonfig";

        [JsonProperty("SSID")]
        public string SSID { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }

    public class SetWiFiConfigResponse : Response
    {
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
