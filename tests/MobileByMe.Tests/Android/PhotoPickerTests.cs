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
        /// A page asks the photo picker for a gallery photo; the file the user picks is the stream
        /// the page gets.
        /// </summary>
        [Fact]
        public async Task TheGalleryPhotoPickedIsTheStreamThePageGets()
        {
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            var started = new TaskCompletionSource<Task<Stream>>();
            app.Settle();
            new global::Android.OS.Handler(Looper.MainLooper).Post(() => started.SetResult(DependencyService.Get<IPhotoPickerService>().GetImageStreamAsync(false)));

            var picked = await started.Task;
            app.Run("pick " + file);
            Assert.Same(picked, await Task.WhenAny(picked, Task.Delay(5000)));
            using var stream = await picked;
            var read = new MemoryStream();
            stream.CopyTo(read);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.ToArray());
            File.Delete(file);
        }
    }
}
