using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Firebase.Messaging;
using MobileByMe.Droid.PushNotification;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class PushTests
    {
        /// <summary>
        /// While the app is not running, an outdoor station's push announces the call in a
        /// full-screen notification with the station's text.
        /// </summary>
        [Fact]
        public void AnOutdoorPushAnnouncesTheCallWhenTheAppIsNotRunning()
        {
            var wasRunning = ByMeLibUtils.IsAppNotCrashed;
            ByMeLibUtils.IsAppNotCrashed = false;
            var notifications = (NotificationManager)global::Android.App.Application.Context.GetSystemService(Context.NotificationService);
            try
            {
                new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
                {
                    ["push-services"] = "vdes",
                    ["push-type"] = "message",
                    ["panda"] = "blue",
                    ["text-message"] = "FP;{\"Sip_id\":\"55100\",\"Msg\":\"Parcel\"}"
                }));
            }
            finally
            {
                ByMeLibUtils.IsAppNotCrashed = wasRunning;
            }

            var shown = notifications.Posted[notifications.Posted.Keys.Max()];
            Assert.Equal(AppResources.CallArrivingTitle + " Parcel", shown.Title);
            Assert.Equal("call", shown.Category);
        }
    }
}
