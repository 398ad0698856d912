using Realms;
using Newtonsoft.Json;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// ByMeDeviceSpecific from API
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Specific : RealmObject
    {

        /// <summary>
        /// ByMeDeviceUUID
        /// </summary>
        [PrimaryKey, JsonIgnore]
        public string Duid { get; set; }

        /// <summary>
        /// bymedriverversion, ByMeDriverVersion
        /// </summary>
        [JsonProperty("bymedriverversion")]
        public string Bymedriverversion { get; set; }

        /// <summary>
        /// logiclibversion, LogicLibVersion
        /// </summary>
        [JsonProperty("logiclibversion")]
        public string Logiclibversion { get; set; }

        /// <summary>
        /// firmwareversion, firmwareVersion
        /// </summary>
        [JsonProperty("firmwareversion")]
        public string Firmwareversion { get; set; }

        /// <summary>
        /// Realm needs a public parameterless constructor. Duid is the primary key but is ignored
        /// in JSON, so it is not read from the server's response and has to be assigned separately.
        /// </summary>
        public Specific() { }
    }
}
