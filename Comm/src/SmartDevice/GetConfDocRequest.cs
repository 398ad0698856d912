/*
 * Defines the request that asks a device for its configuration document, and the classes that the
 * document's JSON maps onto. GetConfDocRequest adds only its function name to the base request.
 * ConfDocResponse and its nested types mirror the nested objects device-info, additional-info,
 * common and specific, and GetConfDocResponse carries them. The JsonProperty names, not the C#
 * names, decide which keys are read.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class GetConfDocRequest : Request
    {
        public override string Function => "getconfdoc";
    }

    /// <summary>
    /// Derives from Communication rather than Response, so it has no type, function or apiversion
    /// fields; it is the payload object, not a whole reply.
    /// </summary>
    public class ConfDocResponse : Communication
    {
        public class ConfDocDeviceInfo
        {
            public class ConfDocAdditionalInfo
            {
                [JsonProperty("common")]
                public ConfDocDeviceInfoCommon Common { get; set; }

                [JsonProperty("specific")]
                public ConfDocDeviceInfoSpecific Specific { get; set; }
            }

            public class ConfDocDeviceInfoSpecific
            {
                [JsonProperty("secret")]
                public string Secret { get; set; }

                [JsonProperty("deviceindex")]
                public string DeviceIndex { get; set; }

                [JsonProperty("integrationmode")]
                public string IntegrationMode { get; set; }

                [JsonProperty("imei")]
                public string IMEI { get; set; }
            }

            [JsonProperty("softwareversion")]
            public string SoftwareVersion { get; set; }

            [JsonProperty("hardwareversion")]
            public string HardwareVersion { get; set; }

            [JsonProperty("additional-info")]
            public ConfDocAdditionalInfo AdditionalInfo { get; set; }
        }

        [JsonProperty("duid")]
        public string Duid { get; set; }

        [JsonProperty("displayname")]
        public string DisplayName { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("plantuid")]
        public string PlantUid { get; set; }

        [JsonProperty("plantname")]
        public string PlantName { get; set; }

        /// <summary>
        /// Stored as an int, so a missing version key deserializes to 0.
        /// </summary>
        [JsonProperty("version")]
        public int Version { get; set; }

        [JsonProperty("device-info")]
        public ConfDocDeviceInfo DeviceInfo { get; set; }
    }

    /// <summary>
    /// Declared outside ConfDocResponse, yet reached through ConfDocAdditionalInfo.Common.
    /// </summary>
    public class ConfDocDeviceInfoCommon
    {
        [JsonProperty("dbplantversion")]
        public string DbPlantVersion { get; set; }

        [JsonProperty("dbusersversion")]
        public string DbUsersVersion { get; set; }

        [JsonProperty("sfversion")]
        public string SfVersion { get; set; }

        [JsonProperty("ipconnectorversion")]
        public string IpConnectorVersion { get; set; }

        [JsonProperty("uiinstallversion")]
        public string UiInstallVersion { get; set; }
    }
}
