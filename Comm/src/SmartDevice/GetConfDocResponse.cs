/*
 * Full reply to getconfdoc, holding the document under its confdoc key.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class GetConfDocResponse : Response
    {
        [JsonProperty("confdoc")]
        public ConfDocResponse ConfDoc { get; set; }
    }
}
