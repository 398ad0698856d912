using static ByMeLib.Constants.NotificationLed;

namespace Widgets.ByMeListWidget.ByMeRowWidget.NotificationLedRow
{
    /// <summary>
    /// Row data of one event that can light the notification LED, tagged NOTIFICATION_LED_ROW;
    /// IsRightButtonActive tells whether the event is switched on.
    /// </summary>
    public class NotificationLedRowModel : RowModel
    {
        private NotificationEvent _notificationEvent;
        public NotificationEvent NotificationEvent
        {
            get => _notificationEvent;
            set => SetProperty(ref _notificationEvent, value);
        }

        public NotificationLedRowModel() : base(RowCategory.NOTIFICATION_LED_ROW)
        {
            IsRightButtonVisible = true;
        }
    }
}
