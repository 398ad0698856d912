/*
 * Builds the setdeviceconfig request, which nests a config object that in turn nests the device
 * settings. The constructors create both nested objects, so callers can assign Config.Device
 * fields directly without null checks.
 */
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public class DeviceConfigRequest
    {
        /// <summary>
        /// Strings default to empty, so even with ToJson's null skipping these keys are sent as
        /// empty strings when left unset.
        /// </summary>
        [JsonProperty("actuator_name")]
        public string ActuatorName { get; set; } = string.Empty;

        [JsonProperty("actuator_type")]
        public string ActuatorType { get; set; } = string.Empty;

        [JsonProperty("language")]
        public string Language { get; set; } = string.Empty;

        [JsonProperty("timezone")]
        public string TimeZone { get; set; } = string.Empty;
    }

    public class ConfigRequest
    {
        public ConfigRequest()
        {
            this.Device = new DeviceConfigRequest();
        }

        /// <summary>
        /// Has no default, unlike its siblings, so ToJson omits deviceindex unless it is assigned.
        /// </summary>
        [JsonProperty("deviceindex")]
        public string DeviceIndex { get; set; }

        [JsonProperty("displayname")]
        public string DisplayName { get; set; } = string.Empty;

        [JsonProperty("plantuid")]
        public string PlantUid { get; set; } = string.Empty;

        [JsonProperty("plantname")]
        public string PlantName { get; set; } = string.Empty;

        [JsonProperty("secret")]
        public string Secret { get; set; } = string.Empty;

        [JsonProperty("device")]
        public DeviceConfigRequest Device { get; set; }
    }

    public class SetDeviceConfigRequest : Request
    {
        [JsonProperty("function")]
        public override string Function => "setdeviceconfig";

        [JsonProperty("config")]
        public ConfigRequest Config { get; set; }

        public SetDeviceConfigRequest()
        {
            this.Config = new ConfigRequest();
        }
    }
}
