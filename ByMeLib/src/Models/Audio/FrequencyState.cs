
/*
 * Holds a found flag and an index, read from and written to JSON through Json.NET, with the index
 * under the key "position".
 */
using Newtonsoft.Json;

namespace ByMeLib.Models.Audio
{ 
    public class FrequencyState
    {
        [JsonProperty("found")]
        public bool Found { get; set; }

        /// <summary>
        /// This is written as "position", matching FrequencyControl.Index.
        /// </summary>
        [JsonProperty("position")]
        public int Index { get; set; }

        public static FrequencyState Parse(string json)
        {
            // Keys absent from the JSON leave Found false and Index zero.
            return JsonConvert.DeserializeObject<FrequencyState>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
