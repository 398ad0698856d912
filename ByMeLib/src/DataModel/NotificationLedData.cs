using Realms;
using Xamarin.Essentials;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// A notification shown on the device LED. NotificationId is the system function uid, or the
    /// event name for events; the notification's kind is its SfeType, or the event name. It is
    /// enabled when the user has not turned that kind off, and a lower Priority (the kind's place
    /// in NotificationEvent) wins the LED.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NotificationLedData : RealmObject
    {
        private const int LedColor = 0x00FF0000;
        private const int LedBlinkMs = 1000;

        [PrimaryKey]
        public string NotificationId { get; set; }

        public string SfeType { get; set; }

        public string Value { get; set; }

        public int Priority { get; set; }

        public int Color { get; set; }

        public int MsON { get; set; }

        public int MsOFF { get; set; }

        public bool IsEnable { get; set; }

        public NotificationLedData() { }

        public NotificationLedData(string notificationId, string value) : this(notificationId, notificationId, value) { }

        public NotificationLedData(string notificationId, string sfeType, string value)
        {
            NotificationId = notificationId;
            SfeType = sfeType;
            Value = value;
            Color = LedColor;
            MsON = LedBlinkMs;
            MsOFF = LedBlinkMs;
            Priority = 100;
            if (Constants.NotificationLed.NotificationEventDictionaryInverse.TryGetValue(sfeType, out var notificationEvent))
            {
                Priority = (int)notificationEvent;
                IsEnable = Preferences.Get(notificationEvent.ToString(), true);
            }
        }
    }
}
