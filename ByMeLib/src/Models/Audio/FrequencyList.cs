/*
 * Maps eight fixed JSON name keys, freq1_name through freq8_name, onto properties, and converts
 * the whole object to and from JSON with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace ByMeLib.Models.Audio
{
    public class FrequencyList
    {
        [JsonProperty("freq1_name")]
        public string Frequence1Name { get; set; }

        [JsonProperty("freq2_name")]
        public string Frequence2Name { get; set; }

        [JsonProperty("freq3_name")]
        public string Frequence3Name { get; set; }

        [JsonProperty("freq4_name")]
        public string Frequence4Name { get; set; }

        [JsonProperty("freq5_name")]
        public string Frequence5Name { get; set; }


        [JsonProperty("freq6_name")]
        public string Frequence6Name { get; set; }

        [JsonProperty("freq7_name")]
        public string Frequence7Name { get; set; }

        [JsonProperty("freq8_name")]
        public string Frequence8Name { get; set; }

        /// <summary>
        /// Under default settings, keys absent from the JSON leave their properties null and
        /// unknown keys are ignored.
        /// </summary>
        public static FrequencyList Parse(string json)
        {
            return JsonConvert.DeserializeObject<FrequencyList>(json);
        }

        /// <summary>
        /// Under default settings, unset names are written as JSON null rather than left out, so
        /// the output always has all eight keys.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
