using ByMeLib.DataModel;
using ByMeLib.Models.ByAlarm;
using static ByMeLib.Constants;

namespace Widgets.Common
{
    /// <summary>
    /// An alarm zone's manage icon: in alarm or in memory, with its tamper and mask, drawn as a
    /// zone or a technical zone.
    /// </summary>
    public static partial class AlarmUtils
    {
        public static bool IsTechnicalZone(SystemFunctionData zone) => zone.IsTechnicalZone();

        public static ManageAlarmZoneStatus GetManageZoneIconState(SystemFunctionData zone)
        {
            if (zone == null)
                return ManageAlarmZoneStatus.NoStatus;
            var state = zone.GetZoneState();
            if (!state.IsActive && !state.IsInMemory)
                return ManageAlarmZoneStatus.NoStatus;
            var status = state.IsActive ? ManageAlarmZoneStatus.InAlarm : ManageAlarmZoneStatus.Memory;
            // Each base is followed by its Tamper, Mask and MaskTamper forms.
            return status + (state.IsTamper ? 1 : 0) + (state.IsMasked ? 2 : 0);
        }

        /// <summary>
        /// A zone both masked and tampered shows the tamper icon.
        /// </summary>
        public static string GetIconFromManageZoneStatus(ManageAlarmZoneStatus status, bool isTechnical)
        {
            switch (status)
            {
                case ManageAlarmZoneStatus.InAlarm:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_InAlarm : ImageSourceItem.ByAlarmZona_InAlarm;
                case ManageAlarmZoneStatus.InAlarmMask:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_InAlarm_Mask : ImageSourceItem.ByAlarmZona_InAlarm_Mask;
                case ManageAlarmZoneStatus.InAlarmTamper:
                case ManageAlarmZoneStatus.InAlarmMaskTamper:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_InAlarm_Tamper : ImageSourceItem.ByAlarmZona_InAlarm_Tamper;
                case ManageAlarmZoneStatus.Memory:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_Memory : ImageSourceItem.ByAlarmZona_Memory;
                case ManageAlarmZoneStatus.MemoryMask:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_Memory_Mask : ImageSourceItem.ByAlarmZona_Memory_Mask;
                case ManageAlarmZoneStatus.MemoryTamper:
                case ManageAlarmZoneStatus.MemoryMaskTamper:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_Memory_Tamper : ImageSourceItem.ByAlarmZona_Memory_Tamper;
                default:
                    return isTechnical ? ImageSourceItem.ByAlarmZonaTech_NA_NE : ImageSourceItem.ByAlarmZona_NA_NE;
            }
        }
    }
}
