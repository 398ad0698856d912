
/*
 * Carries a frequency action and a position, and converts to and from JSON with Newtonsoft.Json
 * through Parse and Serialize.
 */
using Newtonsoft.Json;

namespace ByMeLib.Models.Audio
{
    public class FrequencyControl
    {
        /// <summary>
        /// Frequency Control Actions
        /// </summary>
        public enum FrequencyControlActions
        {
            /// <summary>
            /// Select frequency
            /// </summary>
            select,
            /// <summary>
            /// Save Frequency
            /// </summary>
            save
        }

        /// <summary>
        /// The nested enum does not type this property, so any string is accepted and written as
        /// is.
        /// </summary>
        [JsonProperty("action")]
        public string Action { get; set; }

        /// <summary>
        /// Stored under the JSON key position, so the property name Index never appears in the
        /// JSON.
        /// </summary>
        [JsonProperty("position")]
        public int Index { get; set; }

        public static FrequencyControl Parse(string json)
        {
            return JsonConvert.DeserializeObject<FrequencyControl>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
