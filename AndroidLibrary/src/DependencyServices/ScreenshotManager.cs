using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Widgets.ScreenShotManager;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.ScreenshotManager))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Captures the window of the activity in front as a PNG, drawing its views on the main thread;
    /// the last capture is kept for LoadCachedView. Null without an activity or before its window
    /// has a size.
    /// </summary>
    public class ScreenshotManager : IScreenshotManager
    {
        private static byte[] _cachedView;

        public Task<byte[]> CaptureAsync() => MainThread.IsMainThread ? Task.FromResult(Capture()) : Device.InvokeOnMainThreadAsync(Capture);

        public byte[] LoadCachedView() => _cachedView;

        internal static byte[] Capture()
        {
            var view = Platform.CurrentActivity?.Window?.DecorView;
            if (view == null || view.Width <= 0 || view.Height <= 0)
            {
                return null;
            }

            using (var bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888))
            using (var stream = new MemoryStream())
            {
                view.Draw(new Canvas(bitmap));
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                _cachedView = stream.ToArray();
                return _cachedView;
            }
        }
    }
}
