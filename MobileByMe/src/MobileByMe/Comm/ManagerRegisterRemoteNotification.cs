using Comm.Log;
using Xamarin.Essentials;

namespace MobileByMe.Comm
{
    /// <summary>
    /// Keeps the push notification token of this device, where the SIP registration reads it
    /// ("Notification_token") to ask the proxy for push notifications.
    /// </summary>
    public class ManagerRegisterRemoteNotification
    {
        public const string TokenKey = "Notification_token";

        private static ManagerRegisterRemoteNotification _instance;
        public static ManagerRegisterRemoteNotification Instance => _instance ??= new ManagerRegisterRemoteNotification();

        /// <summary>
        /// An empty token (no push service) leaves any stored token as it is.
        /// </summary>
        public void Subcribe(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                LogBroker.Instance.TraceDebug("Push notification: no token to register");
                return;
            }

            Preferences.Set(TokenKey, token);
        }
    }
}
