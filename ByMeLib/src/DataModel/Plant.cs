using System.Collections.Generic;
using ByMeLib.Models;
using Newtonsoft.Json;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// A plant as kept in the "plants" preference (a JSON list): its uid, name and gateways.
    /// </summary>
    public class Plant
    {
        [JsonProperty("plantuid")]
        public string PlantUid { get; set; }

        [JsonProperty("plantname")]
        public string PlantName { get; set; }

        [JsonProperty("gateways")]
        public List<GwxConnectionModel> Gateways { get; set; }
    }
}
