using static ByMeLib.Constants;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow
{
    /// <summary>
    /// Row data of an alarm or anomaly entry, tagged ALARM_CELL. An anomaly row names its plant by
    /// SsTypeAnomaly and its state by AnomalyStatus; IsAnomalyInMemory tells a past alarm from a
    /// current one.
    /// </summary>
    public class AlarmRowModel : RowModel
    {
        private bool _isAnomalyRow;
        public bool IsAnomalyRow
        {
            get => _isAnomalyRow;
            set => SetProperty(ref _isAnomalyRow, value);
        }

        private bool _isAnomalyInMemory;
        public bool IsAnomalyInMemory
        {
            get => _isAnomalyInMemory;
            set => SetProperty(ref _isAnomalyInMemory, value, () => OnPropertyChanged(nameof(AlarmStatus)));
        }

        private AnomalyStatus _anomalyStatus;
        public AnomalyStatus AnomalyStatus
        {
            get => _anomalyStatus;
            set => SetProperty(ref _anomalyStatus, value);
        }

        private string _ssTypeAnomaly;
        public string SsTypeAnomaly
        {
            get => _ssTypeAnomaly;
            set => SetProperty(ref _ssTypeAnomaly, value);
        }

        private ManageAlarmZoneStatus _zoneStatus;
        public ManageAlarmZoneStatus ZoneStatus
        {
            get => _zoneStatus;
            set => SetProperty(ref _zoneStatus, value);
        }

        /// <summary>Red for a current alarm, yellow for one in memory.</summary>
        public AlarmStatus AlarmStatus => IsAnomalyInMemory ? AlarmStatus.Yellow : AlarmStatus.Red;

        public AlarmRowModel() : base(RowCategory.ALARM_CELL)
        {
        }
    }
}
