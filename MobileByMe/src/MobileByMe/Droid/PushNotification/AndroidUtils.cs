/*
 * Turns incoming push messages into local Android notifications and passes registration tokens to
 * the shared subscription manager. Each Show method fills the static _builder and then calls
 * Notify, which posts whatever _builder holds, so the builder must be set before Notify runs.
 * Notify also creates the channel on newer Android versions and gives every notification a new id.
 */
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Comm.Log;
using MobileByMe.Comm;
using Xamarin.Forms;

namespace MobileByMe.Droid.PushNotification
{
    public static class AndroidUtils
    {
        private static Notification.Builder _builder;
        /// <summary>
        /// Incremented after each post, so the first notification gets 1001 and the next 1002;
        /// distinct ids keep later notifications from replacing earlier ones.
        /// </summary>
        private static int _id = 1001;
        private const string ChannelId = "ChannelId";

        public static void HandleRegistration(string token)
        {
            ManagerRegisterRemoteNotification.Instance.Subcribe(token);
        }

        public static void HandleMessage(Intent intent, Context context)
        {
            string title = intent.GetStringExtra("title");
            string message = intent.GetStringExtra("default");
            // Built before the title default below is applied, so a message with an empty title
            // gives an action such as "$text".
            string actionString = title + "$" + message;
            if (String.IsNullOrEmpty(title))
            {
                title = "MelvetoByMe";
            }
            ShowNotification(context, title, message, actionString);
        }

        private static void Notify(Context context)
        {
            NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

            // API level 26 is Android 8.0, where a notification without a channel is not shown, so
            // the channel is created and set on the builder first.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                NotificationChannel channel = new NotificationChannel(ChannelId, "MelvetoChannel", NotificationImportance.Default);

                notificationManager?.CreateNotificationChannel(channel);

                _builder.SetChannelId(ChannelId);
            }

            notificationManager?.Notify(_id, _builder.Build());
            _id++;
        }

        public static void ShowNotification(Context context, string contentTitle, string contentText, string actionString)
        {
            Intent intent = new Intent(context, typeof(MainActivity));
            intent.SetAction(actionString);
            // Tapping the notification opens MainActivity, with the message's action string set on
            // the intent.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intent, 0);

            _builder = new Notification.Builder(context)
                .SetContentTitle(contentTitle)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .SetContentText(contentText)
                .SetSmallIcon(Resource.Drawable.logo)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetStyle(new Notification.BigTextStyle().BigText(contentText));

            Notify(context);
        }

        public static void ShowFullScreenNotification(Context context, string contentTitle, string contentText, string category, int priority = (int)NotificationPriority.Default)
        {
            Intent intent = new Intent(context, typeof(MainActivity));
            // Unlike ShowNotification, this launch intent carries no action string.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.UpdateCurrent);

            _builder = new Notification.Builder(context)
                .SetContentTitle(contentTitle)
                .SetSmallIcon(Resource.Drawable.logo)
                .SetContentText(contentText)
                .SetAutoCancel(true)
                .SetPriority(priority)
                .SetCategory(category)
                .SetFullScreenIntent(pendingIntent, true);

            Notify(context);
        }
    }
}
