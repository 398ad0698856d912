/*
 * Wraps a list of LightHue items as a Realm object, stored under the JSON key lights.
 */
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;

namespace ByMeLib.Models.PhilipsHue
{
    [Preserve(AllMembers = true)]
    public class LightsHueList : RealmObject
    {
        [Preserve]
        public LightsHueList() { }

        public LightsHueList(List<LightHue> list)
        {
            Lights = list;
        }

        /// <summary>
        /// Getter-only as Realm requires for lists; deserializing adds each parsed light to this
        /// existing list.
        /// </summary>
        [JsonProperty("lights")]
        public IList<LightHue> Lights { get; }

        public static LightsHueList Parse(string json)
        {
            return JsonConvert.DeserializeObject<LightsHueList>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

    }
}
