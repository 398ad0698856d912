/*
 * JSON shape of a telemetry series: a timestamp of the last update and a list of values in which
 * null entries are allowed.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ByMeLib.Models.Telemetry
{
    public class TelemetryJson
    {
        [JsonProperty("last_update")]
        public long LastUpdate { get; set; }

        [JsonProperty("data")]
        public IList<float?> Data { get; set; }
    }
}
