/*
 * Holds the nested levels of a device configuration document, mapped from JSON and stored as
 * linked Realm objects. DeviceInfo links to AdditionalInfo, which in turn links to Common and
 * Specific. Each level has a Duid primary key that JSON skips, so it must be assigned before the
 * objects are added to Realm.
 */
using Newtonsoft.Json;
using Realms;

namespace ByMeLib.DataModel
{
    [JsonObject(MemberSerialization.OptIn)]
    [Preserve (AllMembers = true)]
    public class DeviceInfo : RealmObject
    {
        /// <summary>
        /// Not present in the JSON, so it stays null after deserialization until the caller assigns
        /// it.
        /// </summary>
        [JsonIgnore]
        [PrimaryKey]
        public string Duid { get; set; }

        [JsonProperty("softwareversion")]
        public string Softwareversion { get; set; }

        [JsonProperty("hardwareversion")]
        public string Hardwareversion { get; set; }

        [JsonProperty("additional-info")]
        public AdditionalInfo AdditionalInfo { get; set; }

        [Preserve]
        public DeviceInfo() { }
    }

    [JsonObject(MemberSerialization.OptIn)]
    [Preserve (AllMembers = true)]
    public class AdditionalInfo : RealmObject
    {
        /// <summary>
        /// Also skipped by JSON. If it is left unset, records at every level would share a null
        /// key.
        /// </summary>
        [JsonIgnore]
        [PrimaryKey]
        public string Duid { get; set; }

        [JsonProperty("common")]
        public Common Common { get; set; }

        [JsonProperty("specific")]
        public Specific Specific { get; set; }

        [Preserve]
        public AdditionalInfo() { }
    }

    [JsonObject(MemberSerialization.OptIn)]
    [Preserve (AllMembers = true)]
    public class Common : RealmObject
    {
        /// <summary>
        /// Primary key shared by every record at this level, so two Common objects with the same
        /// Duid map to one stored row.
        /// </summary>
        [JsonIgnore]
        [PrimaryKey]
        public string Duid { get; set; }

        [JsonProperty("dbplantversion")]
        public string Dbplantversion { get; set; }

        [JsonProperty("dbusersversion")]
        public string Dbusersversion { get; set; }

        [JsonProperty("uiinstallerversion")]
        public string Uiinstallerversion { get; set; }

        [JsonProperty("sfversion")]
        public string Sfversion { get; set; }

        [JsonProperty("ipconnectorversion")]
        public string Ipconnectorversion { get; set; }

        [Preserve]
        public Common() { }
    }
}
