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

        /// <summary>Gives the host one line of the user's input; returns what it printed meanwhile.</summary>
        public string Run(string line)
        {
            Assert.NotNull(FirstPage);
            int from;
            lock (printed) from = printed.Count;
            host.Run(line);
            lock (printed) return string.Join("\n", printed.Skip(from));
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
