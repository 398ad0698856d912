/*
 * Enables or disables touch input on the device.
 */
using SkiaSharp;

namespace ByMeLib.Interfaces
{
    public interface ISystemManager
    {
        void DisableTouch();

        void EnableTouch();
    }
}
