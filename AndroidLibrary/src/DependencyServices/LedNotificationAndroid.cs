using Android.App;
using Android.Content;
using Android.OS;
using ByMeLib.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.LedNotificationAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Drives the notification LED through one ongoing notification with lights: posting it again
    /// changes colour and timing, cancelling it turns the LED off.
    /// </summary>
    public class LedNotificationAndroid : ILedNotification
    {
        private const int LedNotificationId = 1000;
        private const string ChannelId = "LedChannel";

        public void ActivateLed(int rgbColor = 0x00FF0000, int ledOnMs = 1, int ledOffMs = 1)
        {
            var context = Application.Context;
            if (!(context.GetSystemService(Context.NotificationService) is NotificationManager notificationManager))
            {
                return;
            }

            var builder = new Notification.Builder(context)
                .SetSmallIcon(Resource.Drawable.by_cloud_push)
                .SetOngoing(true)
                .SetLights(rgbColor, ledOnMs, ledOffMs);

            // API 26+ takes the lights from the channel.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                var channel = new NotificationChannel(ChannelId, "LedChannel", NotificationImportance.Low);
                channel.EnableLights(true);
                notificationManager.CreateNotificationChannel(channel);
                builder.SetChannelId(ChannelId);
            }

            notificationManager.Notify(LedNotificationId, builder.Build());
        }

        public void ClearLed()
        {
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager?.Cancel(LedNotificationId);
        }
    }
}
