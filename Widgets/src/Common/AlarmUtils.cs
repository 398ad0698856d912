using System;
using ByMeLib.DataModel;
using ByMeLib.Resx;
using Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow;

namespace Widgets.Common
{
    /// <summary>
    /// Reading the alarm plant's anomaly states: whether one is in alarm or in memory, which
    /// anomaly it is and the text a row shows for it.
    /// </summary>
    public static partial class AlarmUtils
    {
        private const string StatePrefix = "SFE_State_";

        /// <summary>An anomaly state counts while its value is "Alarm" or "memory" (any case).</summary>
        public static bool IsAnomalyAlarmOrMemory(StateSFData state) =>
            string.Equals(state?.Value, "Alarm", StringComparison.OrdinalIgnoreCase) || IsAnomalyMemory(state);

        /// <summary>The anomaly is over but kept in memory: its value is "memory" (any case).</summary>
        public static bool IsAnomalyMemory(StateSFData state) =>
            string.Equals(state?.Value, "memory", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The anomaly a state reports, named by its Sfetype (SFE_State_LowBattery gives LowBattery);
        /// NoStatus for a missing state or one that names no anomaly.
        /// </summary>
        public static AnomalyStatus GetAnomalyStatus(StateSFData state)
        {
            var sfeType = state?.Sfetype;
            if (sfeType == null || !sfeType.StartsWith(StatePrefix, StringComparison.Ordinal))
                return AnomalyStatus.NoStatus;
            return Enum.TryParse(sfeType.Substring(StatePrefix.Length), out AnomalyStatus status) && Enum.IsDefined(typeof(AnomalyStatus), status)
                ? status
                : AnomalyStatus.NoStatus;
        }

        /// <summary>
        /// The row text of an anomaly: a tamper names the device kind of the plant (keyboard,
        /// connector, expansion, control unit) followed by the device id when there is one; any
        /// other anomaly its own text.
        /// </summary>
        public static string GetTextAnomalyStatus(string sfeType, string ssType, string deviceId)
        {
            var status = GetAnomalyStatus(new StateSFData { Sfetype = sfeType });
            if (status != AnomalyStatus.DeviceTamper)
                return AppResources.ResourceManager.GetString(status.ToString(), AppResources.Culture) ?? status.ToString();

            string device;
            switch (ssType)
            {
                case "SS_SaiPlant_Keyboard":
                    device = AppResources.TamperKeyboard;
                    break;
                case "SS_SaiPlant_Connector":
                    device = AppResources.TamperConnector;
                    break;
                case "SS_SaiPlant_Expansion":
                case "SS_SaiPlant_InputExp":
                case "SS_SaiPlant_OutputExp":
                    device = AppResources.TamperExpansion;
                    break;
                default:
                    device = AppResources.TamperControlUnit;
                    break;
            }
            return string.IsNullOrEmpty(deviceId) ? device : $"{device} {deviceId}";
        }
    }
}
