/*
 * Holds a light's model id and firmware version as a Realm object linked from LightHue, with JSON
 * keys matching the property names.
 */
using Newtonsoft.Json;
using Realms;

namespace ByMeLib.Models.PhilipsHue
{
    [Preserve(AllMembers = true)]
    public class TypeByMeLightsHue : RealmObject
    {
        [JsonProperty("ModelId")]
        public string ModelId { get; set; }

        [JsonProperty("FwVer")]
        public string FwVer { get; set; }

        public static TypeByMeLightsHue Parse(string json)
        {
            return JsonConvert.DeserializeObject<TypeByMeLightsHue>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Preserve keeps this constructor so Realm and Newtonsoft.Json can still create instances.
        /// </summary>
        [Preserve]
        public TypeByMeLightsHue() { }
    }
}
