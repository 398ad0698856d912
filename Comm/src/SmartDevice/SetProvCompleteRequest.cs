/*
 * Request that carries only its function name, setprovcomplete, and the reply carrying an error
 * string.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class SetProvCompleteRequest : Request
    {
        [JsonProperty("function")]
        public override string Function => "setprovcomplete";
    }

    public class SetProvCompleteResponse : Response
    {
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
