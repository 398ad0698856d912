/*
 * Base for outgoing requests: each instance serializes with type set to request, plus its
 * subclass's function name.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public abstract class Request : Communication
    {
        protected Request()
        {
            Type = "request";
        }

        [JsonProperty("type")]
        public string Type { get; }

        [JsonProperty("function")]
        public abstract string Function { get; }
    }
}
