using ByMeLib.DataModel;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// View model of a command tile (call keys, all-on/all-off and the like): the command's
    /// category decides icon, shape and state; its status is set by whoever runs the command.
    /// </summary>
    /// <inheritdoc />
    public class CommandItemViewModel : IconWidgetViewModel
    {
        public CommandItemViewModel(CommandItemModel model) : base(model)
        {
            // The alarm anomalies command is listed only while a device of the alarm plant reports an
            // anomaly (Queries.GetAnomaliesAlarmCommand), so its tile shows that alarm.
            if (model?.Category == ByMeLib.Constants.ItemsCategory.AnomaliesAlarm)
                ActiveStatus = ByMeLib.Constants.ItemsState.Alarm;
        }
    }
}
