/*
 * Per-device MQTT topic strings, each built from Info.DeviceSerial during type initialization,
 * before first use; serial "S1" gives "device/S1/status/v10".
 */
using System;
using Comm.IPConnector;

namespace Comm.Mqtt
{
    public static class Topics
    {
        public static readonly string MqSendConneventsTopic =
            $"device/{Info.DeviceSerial}/connevents/v10";

        public static readonly string MqSendUsersTopic = $"device/{Info.DeviceSerial}/users/v10";

        public static readonly string MqSendConfdocTopic =
            $"device/{Info.DeviceSerial}/confdoc/v10";

        /// <summary>
        /// "+" is the MQTT single-level wildcard, so this matches commands for any target segment.
        /// </summary>
        public static readonly string MqSendCommandsTopic =
            $"device/{Info.DeviceSerial}/+/commands/a2d/v10";

        /// <summary>
        /// A function rather than a string, because the caller supplies the target: "t" gives
        /// "device/S1/t/commands/d2a/v10".
        /// </summary>
        public static readonly Func<string, string> MqRecvCommandsTopic = (target) =>
            $"device/{Info.DeviceSerial}/{target}/commands/d2a/v10";

        public static readonly string MqSendStatusTopic = $"device/{Info.DeviceSerial}/status/v10";

        public static readonly string MqCloudToDeviceTopic =
            $"device/{Info.DeviceSerial}/action/c2d/v10";

        public static readonly string MqDeviceToCloudTopic =
            $"device/{Info.DeviceSerial}/action/d2c/v10";

        /// <summary>
        /// MqttClient subscribes here for incoming log configs and publishes its applied config to
        /// LogConfigTopicSend.
        /// </summary>
        public static readonly string LogConfigTopic =
            $"device/{Info.DeviceSerial}/logmngrconfig/c2d/v10";

        public static readonly string LogConfigTopicSend
            = $"device/{Info.DeviceSerial}/logmngrconfig/v10";

        public static readonly string DataTopic = $"device/{Info.DeviceSerial}/logs/App/data/v10";

        public static readonly string HardwareTopic =
            $"device/{Info.DeviceSerial}/logs/Hardware/data/v10";
    }
}
