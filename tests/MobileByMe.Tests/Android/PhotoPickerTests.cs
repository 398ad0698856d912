using System.IO;
using System.Threading.Tasks;
using Android.OS;
using MobileByMe.Tests.Start;
using Widgets.Common;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Android
{
    [Collection("Start")]
    public class PhotoPickerTests
    {
        readonly StartedApp app;

        public PhotoPickerTests(StartedApp app) { this.app = app; }

        /// <summary>
        /// A page asks the photo picker for a gallery photo; no gallery answers on this host, so
        /// the request comes back cancelled and the page gets no stream.
        /// </summary>
        [Fact]
        public async Task AGalleryPickThatIsCancelledGivesNoStream()
        {
            Assert.NotNull(app.FirstPage);
            var started = new TaskCompletionSource<Task<Stream>>();
            new global::Android.OS.Handler(Looper.MainLooper).Post(() => started.SetResult(DependencyService.Get<IPhotoPickerService>().GetImageStreamAsync(false)));

            var picked = await started.Task;
            Assert.Same(picked, await Task.WhenAny(picked, Task.Delay(5000)));
            Assert.Null(await picked);
        }
    }
}
