using static ByMeLib.Constants;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ZoneSettingRow
{
    /// <summary>
    /// Row data of one alarm zone in the zone settings, tagged ZONE_SETTING_ROW.
    /// </summary>
    public class ZoneSettingRowModel : RowModel
    {
        private int _zoneIdsf;
        public int ZoneIdsf
        {
            get => _zoneIdsf;
            set => SetProperty(ref _zoneIdsf, value);
        }

        private bool _isExcluded;
        public bool IsExcluded
        {
            get => _isExcluded;
            set => SetProperty(ref _isExcluded, value);
        }

        private bool _isTimedZone;
        public bool IsTimedZone
        {
            get => _isTimedZone;
            set => SetProperty(ref _isTimedZone, value);
        }

        private bool _isTechnical;
        public bool IsTechnical
        {
            get => _isTechnical;
            set => SetProperty(ref _isTechnical, value);
        }

        private PersonalizeAlarmZoneStatus _zoneStatus;
        public PersonalizeAlarmZoneStatus ZoneStatus
        {
            get => _zoneStatus;
            set => SetProperty(ref _zoneStatus, value);
        }

        public ZoneSettingRowModel() : base(RowCategory.ZONE_SETTING_ROW)
        {
        }
    }
}
