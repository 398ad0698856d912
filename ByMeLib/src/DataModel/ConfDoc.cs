/*
 * Holds a device configuration document that is read from JSON and stored in Realm under its duid.
 * Only members marked with JsonProperty are mapped, and the nested device-info object becomes a
 * linked DeviceInfo record.
 */
using Newtonsoft.Json;

using Comm.Common;
using Realms;

namespace ByMeLib.DataModel
{
    [JsonObject(MemberSerialization.OptIn)]
    [Preserve (AllMembers = true)]
    public class ConfDoc : RealmObject
    {
        [JsonProperty("duid")]
        [PrimaryKey]
        public string Duid { get; set; }

        [JsonProperty("displayname")]
        public string Displayname { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("plantuid")]
        public string Plantuid { get; set; }

        [JsonProperty("plantname")]
        public string Plantname { get; set; }

        [JsonProperty("device-info")]
        public DeviceInfo DeviceInfo { get; set; }

        [JsonProperty("version")]
        public long Version { get; set; }

        /// <summary>
        /// Parses with the shared Converter.Settings and returns a new object that is not yet
        /// managed by Realm. Nothing is written to the database here.
        /// </summary>
        public static ConfDoc FromJson(string json)
        {
            return JsonConvert.DeserializeObject<ConfDoc>(json, Converter.Settings);
        }

        [Preserve]
        public ConfDoc() { }
    }
}
