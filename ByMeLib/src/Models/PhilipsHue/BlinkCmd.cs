/*
 * Pairs a bridge id with a light id and converts the pair to and from JSON.
 */
using Newtonsoft.Json;
using Realms;

namespace ByMeLib.Models.PhilipsHue
{
    public class BlinkCmd
    {
        /// <summary>
        /// Because this is the only constructor, Newtonsoft.Json deserializes by calling it,
        /// matching parameter names to the bridgeId and lightId keys.
        /// </summary>
        public BlinkCmd(string bridgeId, string lightId)
        {
            BridgeId = bridgeId;
            LightId = lightId;
        }

        [JsonProperty("bridgeId")]
        public string BridgeId { get; set; }

        [JsonProperty("lightId")]
        public string LightId { get; set; }

        public static BlinkCmd Parse(string json)
        {
            return JsonConvert.DeserializeObject<BlinkCmd>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
