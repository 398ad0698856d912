/*
 * The settings object serialized to and from an automation's JSON. Offsets and duration are minute
 * counts stored as strings, and the points are written as enum names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    public class AstroTimerSettings
    {
        public string DurationValue { get; set; }

        public string StartOffset { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AstroTimerPoint StartPoint { get; set; }

        public string StopOffset { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AstroTimerPoint StopPoint { get; set; }
    }
}
