using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using MobileByMe.Tests.Start;
using Xunit;

namespace MobileByMe.Tests.Android
{
    [Collection("Start")]
    public class PushTests
    {
        readonly StartedApp app;

        public PushTests(StartedApp app) { this.app = app; }

        /// <summary>
        /// While the app is not running, an outdoor station's push announces the call in a
        /// full-screen notification with the station's text.
        /// </summary>
        [Fact]
        public void AnOutdoorPushAnnouncesTheCallWhenTheAppIsNotRunning()
        {
            app.Settle();
            var wasRunning = ByMeLibUtils.IsAppNotCrashed;
            ByMeLibUtils.IsAppNotCrashed = false;
            var notifications = (NotificationManager)global::Android.App.Application.Context.GetSystemService(Context.NotificationService);
            try
            {
                app.Run("push push-services=vdes push-type=message panda=blue text-message=FP;{\"Sip_id\":\"55100\",\"Msg\":\"Parcel\"}");
            }
            finally
            {
                ByMeLibUtils.IsAppNotCrashed = wasRunning;
            }

            var shown = notifications.Posted[notifications.Posted.Keys.Max()];
            Assert.Equal(AppResources.CallArrivingTitle + " Parcel", shown.Title);
            Assert.Equal("call", shown.Category);
        }

        /// <summary>
        /// A push message shows the notification the app builds from it; tapping the notification
        /// opens the app's main activity, and the notification goes.
        /// </summary>
        [Fact]
        public void APushShowsItsNotificationAndTappingItOpensTheApp()
        {
            var shown = app.Run("push default={\"title\":\"Alarm\",\"deviceName\":\"Hall\"}");
            Assert.Contains("Notification", shown);
            Assert.Contains("Title: \"Alarm\"", shown);

            var tapped = app.Run("tap Alarm");
            Assert.Contains("[android] MainActivity started", tapped);
            Assert.DoesNotContain("Title: \"Alarm\"", tapped.Substring(tapped.LastIndexOf("===")));
        }
    }
}
