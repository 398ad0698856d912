/*
 * Reply that adds an error string to the common response fields.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class SetDeviceInfoResponse : Response
    {
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
