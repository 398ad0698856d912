using System;
using System.Linq;
using ByMeLib.DataModel;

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
    }
}
