using System;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;

namespace ByMeLib.SFUtils
{
    /// <summary>
    /// A sensor function read through its states: its alarm state ("Alarm" alarm, "memory"
    /// alarm memory) and whether it has anything to show.
    /// </summary>
    public class SensorData
    {
        public SensorData(SystemFunctionData sf)
        {
            Sf = sf;
        }

        public SystemFunctionData Sf { get; }

        public int SfId => Sf.Idsf;

        public string SfUid => Sf.Uid;

        public string SsType => Sf.Sstype;

        public Constants.ItemsState AlarmActive
        {
            get
            {
                var alarm = Sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_Alarm")?.Value;
                if (string.Equals(alarm, "Alarm", StringComparison.OrdinalIgnoreCase))
                    return Constants.ItemsState.Alarm;
                if (string.Equals(alarm, "memory", StringComparison.OrdinalIgnoreCase))
                    return Constants.ItemsState.AlarmMemory;
                return Constants.ItemsState.NotActive;
            }
        }

        /// <summary>A sensor is listed in a section once its gateway has reported a state.</summary>
        public bool IsValid(Constants.ItemsCategory section) => Sf.IsValid && Sf.States.Count > 0;

        /// <summary>The unit the gateway reports the sensor's value in; null when not reported.</summary>
        public string MeasureUnit => StateValue("SFE_State_UnitOfMeasure");

        /// <summary>
        /// Whether the alarm fires above ("Greater than") or below ("Less than") the set point.
        /// </summary>
        public string SetPointThresholdDirection => StateValue(Constants.SensorsState.ThresholdDirection);

        /// <summary>
        /// The alarm set point: the state whose type names a set point (SFE_State_...Setpoint), read
        /// with a dot as decimal separator; 0 when the sensor reports none.
        /// </summary>
        public double SetPoint => ByMeLibUtils.ConvertToDoubleValue(Sf.States
            .FirstOrDefault(s => s.Sfetype != null && s.Sfetype.EndsWith("Setpoint", StringComparison.Ordinal))?.Value);

        /// <summary>
        /// The highest set point the sensor accepts (its SFE_State_...SetpointMax state), or null
        /// when it reports no limit of its own.
        /// </summary>
        public double? MaxValueSetPoint
        {
            get
            {
                var max = Sf.States.FirstOrDefault(s => s.Sfetype != null && s.Sfetype.EndsWith("SetpointMax", StringComparison.Ordinal))?.Value;
                return max == null ? (double?)null : ByMeLibUtils.ConvertToDoubleValue(max);
            }
        }

        private string StateValue(string sfeType) => Sf.States.FirstOrDefault(s => s.Sfetype == sfeType)?.Value;
    }
}
