/*
 * Newtonsoft.Json models for plant data, where each JsonProperty pins a lower-case wire name, so
 * the C# properties can be renamed without changing the JSON. An IoTPlant holds Devices, and each
 * Device holds Associations. PlantJson and PlantModifiedJson carry subsets of the plant fields,
 * and ClimaAlarmJson describes an alarm with a value and a hysteresis.
 */
using System;
using Newtonsoft.Json;

namespace Comm.JsonBackendModel
{
    public class PlantJson : BackendRequest
    {
        [JsonProperty("plantuid")]
        public string PlantUid { get; set; }

        [JsonProperty("plantdisplayname")]
        public string PlantDisplayName { get; set; }

        [JsonProperty("planttype")]
        public string PlantType { get; set; }

        [JsonProperty("plantsecret")]
        public string PlantSecret { get; set; }

        /// <summary>
        /// Non-nullable bools and doubles in these models deserialize to false or 0 when the field
        /// is absent, so a missing flag cannot be told apart from false.
        /// </summary>
        [JsonProperty("installerremoteaccess")]
        public bool InstallerRemoteAccess { get; set; }

    }

    public class PlantModifiedJson : BackendRequest
    {
        [JsonProperty("plantdisplayname")]
        public string PlantDisplayName { get; set; }
    }

    public class ClimaAlarmJson : BackendRequest
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("idsf")]
        public string Idsf { get; set; }

        [JsonProperty("sfetype")]
        public string SfeType { get; set; }

        [JsonProperty("enable")]
        public bool Enable { get; set; }

        /// <summary>
        /// Value and Hysteresis accept any JSON number. A JSON null here fails deserialization
        /// because the type is not nullable.
        /// </summary>
        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("hys")]
        public double Hysteresis { get; set; }

        /// <summary>
        /// This is the only key in the file with an underscore.
        /// </summary>
        [JsonProperty("message_unit")]
        public string MessageUnit { get; set; }
    }

    public class IoTPlant : BackendRequest
    {
        [JsonProperty("plantuid")]
        public string PlantUid { get; set; }

        [JsonProperty("plantdisplayname")]
        public string PlantDisplayName { get; set; }

        [JsonProperty("installerremoteaccess")]
        public bool InstallerRemoteAccess { get; set; }

        /// <summary>
        /// Arrays stay null when the key is missing, so check Devices and Associations for null
        /// before iterating them.
        /// </summary>
        [JsonProperty("devices")]
        public Device[] Devices { get; set; }
        
        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("planttype")]
        public string PlantType { get; set; }

        [JsonProperty("smartgwexists")]
        public bool SmartGwExists { get; set; }

        /// <summary>
        /// Validation rules arrive as an unparsed string.
        /// </summary>
        [JsonProperty("uservalidationrules")]
        public string UserValidationRules { get; set; }

        [JsonProperty("plantsecret")]
        public string PlantSecret { get; set; }

        [JsonProperty("registered")]
        public bool Registered { get; set; }
    }

    public class Device : BackendRequest
    {
        [JsonProperty("duid")]
        public string Duid { get; set; }

        [JsonProperty("installerremoteaccess")]
        public bool InstallerRemoteAccess { get; set; }

        /// <summary>
        /// ConfDoc is kept as a raw string and is not parsed into objects.
        /// </summary>
        [JsonProperty("confdoc")]
        public string ConfDoc { get; set; }

        [JsonProperty("associations")]
        public Association[] Associations { get; set; }

        [JsonProperty("online")]
        public bool Online { get; set; }

        [JsonProperty("vpnonline")]
        public bool VpnOnline { get; set; }
    }

    public class Association : BackendRequest
    {
        [JsonProperty("duid")]
        public string Duid { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        /// <summary>
        /// AssType is a free string; no allowed values are checked here.
        /// </summary>
        [JsonProperty("asstype")]
        public string AssType { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("validated")]
        public bool Validated { get; set; }

        [JsonProperty("online")]
        public bool Online { get; set; }

        [JsonProperty("vpnonline")]
        public bool VpnOnline { get; set; }

        [JsonProperty("installerremoteaccess")]
        public bool InstallerRemoteAccess { get; set; }

        [JsonProperty("puid")]
        public string Puid { get; set; }

        [JsonProperty("pname")]
        public string Pname { get; set; }
    }

}
