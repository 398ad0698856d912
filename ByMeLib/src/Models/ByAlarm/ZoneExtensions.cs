using System.Collections.Generic;
using System.Linq;
using ByMeLib.DataModel;
using Xamarin.Forms;

namespace ByMeLib.Models.ByAlarm
{
    /// <summary>
    /// What an alarm zone's states say, as its rows show it. Flag states hold "True" or "False";
    /// the alarm info holds Alarm, Memory or Idle.
    /// </summary>
    public static class ZoneExtensions
    {
        private static string GetStateValue(this SystemFunctionData zone, string sfeType) =>
            zone?.States?.FirstOrDefault(s => s.Sfetype == sfeType)?.Value;

        private static bool IsTrue(this SystemFunctionData zone, string sfeType) =>
            zone.GetStateValue(sfeType) == true.ToString();

        public static string GetZoneId(this SystemFunctionData zone) =>
            zone.GetStateValue(Constants.ZoneState.State_ZoneId);

        public static bool IsTechnicalZone(this SystemFunctionData zone) =>
            zone?.Sstype == Constants.ZoneRealizations.SSZoneTechnical;

        public static ZoneState GetZoneState(this SystemFunctionData zone)
        {
            var alarmState = zone.GetStateValue(Constants.ZoneState.State_AlarmInfo);
            return new ZoneState
            {
                AlarmState = alarmState,
                IsActive = alarmState == Constants.ZoneStateValue.Alarm,
                IsInMemory = alarmState == Constants.ZoneStateValue.Memory,
                IsOpened = zone.IsTrue(Constants.ZoneState.State_Opened),
                IsExcluded = zone.IsTrue(Constants.ZoneState.State_Excluded),
                IsTimed = zone.IsTrue(Constants.ZoneState.State_Timed),
                IsTamper = zone.IsTrue(Constants.ZoneState.State_Tamper),
                IsMasked = zone.IsTrue(Constants.ZoneState.State_Mask)
            };
        }

        /// <summary>
        /// A zone can be excluded and included again when it has the inclusion command.
        /// </summary>
        public static bool CanBeExcluded(this SystemFunctionData zone) =>
            zone?.Commands?.Any(c => c.Sfetype == "SFE_Cmd_Inclusion") == true;

        /// <summary>
        /// Idle or in alarm/memory, each opened, excluded or both.
        /// </summary>
        public static Constants.PersonalizeAlarmZoneStatus GetPersonalizeZoneIconState(this SystemFunctionData zone)
        {
            if (zone == null)
                return Constants.PersonalizeAlarmZoneStatus.NoStatus;
            var state = zone.GetZoneState();
            var status = state.IsActive || state.IsInMemory
                ? Constants.PersonalizeAlarmZoneStatus.MemoryOrAlarm
                : Constants.PersonalizeAlarmZoneStatus.Idle;
            return status + (state.IsOpened ? 1 : 0) + (state.IsExcluded ? 2 : 0);
        }

        public static List<(string Text, Color TextColor)> GetSettingRowMainTitle(this SystemFunctionData zone) =>
            new List<(string Text, Color TextColor)> { (zone?.Name, Color.White) };

        /// <summary>
        /// The zone's number and the areas it belongs to, in light grey.
        /// </summary>
        public static string GetSettingRowDescription(this SystemFunctionData zone) =>
            Constants.Colors.HtmlLightGrayFont(string.Join(" - ", new[] { zone.GetZoneId(), zone.GetStateValue(Constants.ZoneState.State_Areas) }
                .Where(s => !string.IsNullOrEmpty(s))));
    }
}
