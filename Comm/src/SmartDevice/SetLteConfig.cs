/*
 * Request that sets the APN and roaming values, sent under the keys APN and roaming, and its reply
 * carrying an error string.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class SetLteConfigRequest : Request
    {
        [JsonProperty("function")]
        public override string Function => "setlteconfig";

        [JsonProperty("APN")]
        public string APN { get; set; }

        [JsonProperty("roaming")]
        public string Roaming { get; set; }
    }

    public class SetLteConfigResponse : Response
    {
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
