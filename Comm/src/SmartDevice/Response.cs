/*
 * Base for device replies, holding type, function and apiversion read from the JSON.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public abstract class Response : Communication
    {
        /// <summary>
        /// Type starts as response, but a type key in the reply overwrites it.
        /// </summary>
        protected Response()
        {
            Type = "response";
        }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("function")]
        public string Function { get; set; }

        [JsonProperty("apiversion")]
        public string ApiVersion { get; set; }

        /// <summary>
        /// Ignored by JSON, so after deserialization this stays false and ErrorMessage stays null
        /// until caller code sets them.
        /// </summary>
        [JsonIgnore]
        public bool IsValid { get; set; }

        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
