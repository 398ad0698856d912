using System;
using System.IO;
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
        readonly AndroidHost.Host host;

        public StartedApp()
        {
            host = AndroidHost.Host.Launch(typeof(MainActivity).Assembly, page => firstPage.TrySetResult(page));
        }

        /// <summary>The first page the host printed, or null when none was shown within 10 s.</summary>
        public string FirstPage => firstPage.Task.Wait(TimeSpan.FromSeconds(10)) ? firstPage.Task.Result : null;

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
        /// No picker or camera is installed on this host, so the gallery and camera requests come back
        /// cancelled and the picked stream is null, as PhotoPickerService's caller sees it.
        /// </summary>
        [Theory]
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
            Assert.Same(picked, await Task.WhenAny(picked, Task.Delay(5000)));
            Assert.Null(await picked);
        }
    }
}
