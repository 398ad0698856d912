/*
 * Holds a mode name and three option flags for an insert command, written under lowercase JSON
 * keys.
 */
using Newtonsoft.Json;
using System;

namespace ByMeLib.Models.ByAlarm
{
    public class CmdInsertValue
    {
        /// <summary>
        /// Uses the same JSON key, mode, as Mode.ModeName.
        /// </summary>
        [JsonProperty("mode")]
        public String ModeName { get; set; }

        /// <summary>
        /// Each flag defaults to false when the JSON omits it.
        /// </summary>
        [JsonProperty("special")]
        public bool Special { get; set; }

        [JsonProperty("forced")]
        public bool Forced { get; set; }

        [JsonProperty("inhibitZones")]
        public bool InhibitZones { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static CmdInsertValue Parse(string json)
        {
            return JsonConvert.DeserializeObject<CmdInsertValue>(json);
        }
    }
}
