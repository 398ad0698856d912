/*
 * Declares asynchronous screen capture to a byte array and loading of a cached view's bytes.
 */
using System.Threading.Tasks;

namespace Widgets.ScreenShotManager
{
    public interface IScreenshotManager
    {
        Task<byte[]> CaptureAsync();
        byte[] LoadCachedView();
    }
}
