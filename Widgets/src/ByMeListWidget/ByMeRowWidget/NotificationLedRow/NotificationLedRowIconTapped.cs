using static ByMeLib.Constants.NotificationLed;

namespace Widgets.ByMeListWidget.ByMeRowWidget.NotificationLedRow
{
    /// <summary>
    /// Tap on the switch of a notification LED row: the event and whether it is now on.
    /// </summary>
    public class NotificationLedRowIconTapped : ByMeRowIconTapped
    {
        public NotificationEvent NotificationEvent { get; }

        public bool IsActive { get; }

        public NotificationLedRowIconTapped(RowButton id, NotificationEvent notificationEvent, bool isActive) : base(id)
        {
            NotificationEvent = notificationEvent;
            IsActive = isActive;
        }
    }
}
