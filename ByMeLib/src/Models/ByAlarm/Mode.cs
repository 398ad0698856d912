/*
 * Describes one mode by name and whether its special, forced and inhibit-zones options are
 * allowed, mapping those JSON keys onto properties.
 */
using Newtonsoft.Json;
using System;

namespace ByMeLib.Models.ByAlarm
{
    public class Mode
    {
        [JsonProperty("mode")]
        public String ModeName { get; set; }

        /// <summary>
        /// These Allowed flags match CmdInsertValue's Special, Forced and InhibitZones flags by
        /// name; an omitted key leaves a flag false.
        /// </summary>
        [JsonProperty("specialAllowed")]
        public bool SpecialAllowed { get; set; }

        [JsonProperty("forcedAllowed")]
        public bool ForcedAllowed { get; set; }

        [JsonProperty("inhibitZonesAllowed")]
        public bool InhibitZonesAllowed { get; set; }

        public static Mode Parse(string json)
        {
            return JsonConvert.DeserializeObject<Mode>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
