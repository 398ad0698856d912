using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using MobileByMe.Droid;
using Xunit;

namespace MobileByMe.Tests.Start
{
    /// <summary>
    /// Starts the app once, as the host does: MainApplication, then MainActivity's OnCreate (Forms.Init,
    /// LoadApplication(new App())), OnStart and OnResume on the main looper.
    /// </summary>
    public sealed class StartedApp : IDisposable
    {
        readonly TaskCompletionSource<string> firstPage = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        readonly List<string> printed = new List<string>();
        readonly AndroidHost.Host host;

        public StartedApp()
        {
            host = AndroidHost.Host.Launch(typeof(MainActivity).Assembly, text =>
            {
                lock (printed) printed.Add(text);
                if (text.StartsWith("==="))
                    firstPage.TrySetResult(text);
            });
        }

        /// <summary>The first page the host printed, or null when none was shown within 10 s.</summary>
        public string FirstPage => firstPage.Task.Wait(TimeSpan.FromSeconds(10)) ? firstPage.Task.Result : null;

        /// <summary>
        /// Gives the host one line of the user's input; returns what it printed meanwhile. A tap on a text waits
        /// first, as the user does, until the text is shown (a page is printed before its content is laid in it).
        /// </summary>
        public string Run(string line)
        {
            Assert.NotNull(FirstPage);
            if (line.StartsWith("tap ") && !int.TryParse(line.Substring(4), out _))
                ShownWith(line.Substring(4));
            int from;
            lock (printed) from = printed.Count;
            host.Run(line);
            lock (printed) return string.Join("\n", printed.Skip(from));
        }

        /// <summary>The newest page printed holding the texts (waits up to 15 s for it), else null.</summary>
        public string ShownWith(params string[] texts)
        {
            for (var waited = 0; waited < 15000; waited += 50, System.Threading.Thread.Sleep(50))
                lock (printed)
                    if (printed.LastOrDefault(p => p.StartsWith("===")) is string page && texts.All(page.Contains))
                        return page;
            return null;
        }

        /// <summary>
        /// A Personalizza setting's page holding the text as it ends, its left menu the settings' own, with the
        /// setting's tile (the page is printed first with the menu it was opened from, its rows at other indices).
        /// </summary>
        public string SettingShown(string setting, string text) => ShownWith(text, "IconWidgetView Title: \"" + setting + "\"");

        /// <summary>Whether the condition holds within the time (15 s unless told), looked at every 50 ms.</summary>
        public static bool Within(Func<bool> condition, int millis = 15000)
        {
            for (var waited = 0; waited < millis && !condition(); waited += 50)
                System.Threading.Thread.Sleep(50);
            return condition();
        }

        /// <summary>
        /// Back to the home, as the next tests expect the app's first page: the pages popped, the
        /// navigation tokens reset and the cached navigation streams dropped (else Gestisci, Personalizza...
        /// would show again the pages they last gave, built with the gateways of the test before).
        /// </summary>
        public void BackToTheHome()
        {
            var home = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            new Handler(Looper.MainLooper).Post(async () =>
            {
                try
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopToRootAsync(false);
                    global::ByMeLib.NavigationManager.NavigationManager.Instance.Reset();
                    global::Widgets.ByMeGridWidget.NavigationStreamFactory.InvalidateAllNavigationStreams();
                }
                finally
                {
                    home.SetResult(true);
                }
            });
            // The pop may end after what is posted next: the tokens are reset once it has.
            Assert.True(home.Task.Wait(TimeSpan.FromSeconds(15)));
            Settle();
        }

        /// <summary>Waits until the main thread has run what was posted to it.</summary>
        public void Settle()
        {
            Assert.NotNull(FirstPage);
            using var done = new System.Threading.ManualResetEventSlim();
            new Handler(Looper.MainLooper).Post(done.Set);
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
        }

        public void Dispose()
        {
            host.Stop();
            host.Wait();
        }
    }

    [CollectionDefinition("Start", DisableParallelization = true)]
    public sealed class StartCollection : ICollectionFixture<StartedApp> { }

    [Collection("Start")]
    public class StartTests
    {
        readonly StartedApp app;

        public StartTests(StartedApp app) { this.app = app; }

        [Fact]
        public void StartShowsTheHomeAndSetsTheActivity()
        {
            var page = app.FirstPage;

            Assert.NotNull(page);
            Assert.StartsWith("=== page shown: NavigationPage [MainView] MainView ===", page);
            Assert.Contains("Title: \"Sample Home\"", page);
            Assert.NotNull(MainActivity.Instance);
        }

        /// <summary>
        /// From the home, Gestisci lists the plant's categories, the lights category its lights, and
        /// a light's tap opens its page; back closes it and goes up the levels to the home.
        /// </summary>
        [Fact]
        public void HomeTapsReachACategoryAndItsFunctionsPage()
        {
            var name = "Lamp " + Guid.NewGuid().ToString("N");
            var realm = global::ByMeLib.Database.ByMeRealmProvider.GetRealm();
            var light = new global::ByMeLib.DataModel.SystemFunctionData { Uid = name, Idsf = 7001, Sftype = "SF_Light", Sstype = "SS_Light_Switch", Name = name };
            realm.Write(() => { realm.Add(light, true); global::ByMeLib.DataModel.DataManager.Instance.UpdateAggregatorsCountInWriteTransaction(realm); });
            try
            {
                // Another class of this collection may have left a page open on the home or emptied the store.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    Xamarin.Forms.Application.Current.MainPage.Navigation.PopToRootAsync();
                    global::ByMeLib.NavigationManager.NavigationManager.Instance.Reset();
                });
                Assert.True(app.ShownWith("Text: \"Gestisci\"") != null, app.ShownWith("==="));
                app.Run("tap " + Tile(app.ShownWith("Text: \"Gestisci\""), "Gestisci"));
                var categories = app.ShownWith(global::ByMeLib.Resx.AppResources.LightAggregatorTitle);
                Assert.Contains("TopBar Title: \"Gestisci\"", categories);

                app.Run("tap " + Tile(categories, global::ByMeLib.Resx.AppResources.LightAggregatorTitle));
                var lights = app.ShownWith(name);
                Assert.Contains("TopBar Title: \"" + global::ByMeLib.Resx.AppResources.LightAggregatorTitle + "\"", lights);

                app.Run("tap " + Tile(lights, name));
                Assert.NotNull(app.ShownWith("[MainView > LightOnOff]"));

                app.Run("back");
                app.Run("back");
                app.Run("back");
                Assert.NotNull(app.ShownWith("TopBar Title: \"Sample Home\""));
            }
            finally
            {
                realm.Write(() => { realm.Remove(realm.Find<global::ByMeLib.DataModel.SystemFunctionData>(name)); global::ByMeLib.DataModel.DataManager.Instance.UpdateAggregatorsCountInWriteTransaction(realm); });
            }
        }

        /// <summary>
        /// The start takes the device type DeviceInfo gives: a tablet held upright (the isTablet
        /// resource, from 600 dp; narrower than 4:3) is a tablet4_3. The started activity measures
        /// that screen, then the phone's again.
        /// </summary>
        [Fact]
        public void TheStartTakesTheDeviceTypeOfDeviceInfo()
        {
            void Measure(string screen)
            {
                System.Environment.SetEnvironmentVariable("ANDROID_SCREEN", screen);
                typeof(MainActivity).GetMethod("SetUIMeasure", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(MainActivity.Instance, null);
            }
            app.Settle();
            try
            {
                Measure("800x1280@160");
                Assert.Equal(global::ByMeLib.DeviceType.tablet4_3, global::ByMeLib.Constants.UIMeasure.DeviceType);
                // A wider tablet, whose navigation bar at 480 dpi counts once in its height.
                Measure("2520x1800@480");
                Assert.Equal(global::ByMeLib.DeviceType.tablet16_9, global::ByMeLib.Constants.UIMeasure.DeviceType);
            }
            finally
            {
                Measure(null);
            }
        }

        /// <summary>The index of the tile (IconWidgetView) whose title is the text, on the page printed.</summary>
        static string Tile(string page, string title)
        {
            var lines = page.Split('\n');
            var at = Array.FindIndex(lines, l => l.Contains("Text: \"" + title + "\""));
            Assert.True(at >= 0, title + " not shown");
            var tile = lines.Take(at).Last(l => l.Contains("] IconWidgetView"));
            return tile.Trim().Substring(1, tile.Trim().IndexOf(']') - 1);
        }

        /// <summary>
        /// The gallery or camera the app asks waits for the user; cancelling it gives the photo
        /// picker's caller no stream.
        /// </summary>
        [Theory]
        [InlineData(MainActivity.PickImageId, Intent.ActionGetContent)]
        [InlineData(MainActivity.TakePhotoId, "android.media.action.IMAGE_CAPTURE")]
        public async Task PickImageRequestCompletesWithNullWhenCancelled(int requestCode, string action)
        {
            Assert.NotNull(app.FirstPage);
            var started = new TaskCompletionSource<Task<Stream>>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                var activity = MainActivity.Instance;
                activity.StartActivityForResult(new Intent(action), requestCode);
                activity.PickImageTaskCompletionSource = new TaskCompletionSource<Stream>();
                started.SetResult(activity.PickImageTaskCompletionSource.Task);
            });

            var picked = await started.Task;
            app.Run("cancel");
            Assert.Same(picked, await Task.WhenAny(picked, Task.Delay(5000)));
            Assert.Null(await picked);
        }

        /// <summary>
        /// The start registers the push token Google's services (the host) gave the app, where the
        /// SIP registration reads it.
        /// </summary>
        [Fact]
        public void TheStartRegistersThePushToken()
        {
            Assert.NotNull(app.FirstPage);
            app.Settle();

            Assert.NotNull(Firebase.Iid.FirebaseInstanceId.Instance.Token);
            Assert.Equal(Firebase.Iid.FirebaseInstanceId.Instance.Token, Xamarin.Essentials.Preferences.Get(MobileByMe.Comm.ManagerRegisterRemoteNotification.TokenKey, null));
        }

        /// <summary>
        /// A boot broadcast reaches the boot receiver the app declares, which starts the wake-up
        /// service; a stop request then stops it.
        /// </summary>
        [Fact]
        public void BootBroadcastStartsTheWakeUpServiceAndStopStopsIt()
        {
            app.Run("broadcast " + Intent.ActionBootCompleted);
            Assert.True(MobileByMe.Droid.Services.WakeUpService.IsStarted);

            MobileByMe.Droid.Services.WakeUpService.Stop(global::Android.App.Application.Context);
            app.Settle();
            Assert.False(MobileByMe.Droid.Services.WakeUpService.IsStarted);
        }
    }
}
