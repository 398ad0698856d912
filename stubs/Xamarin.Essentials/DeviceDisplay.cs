// Stand-in for Xamarin.Essentials' DeviceDisplay: the host's screen, as Xamarin.Forms' Device.Info
// (set by the host in Forms.Init) describes it.
using Xamarin.Forms;

namespace Xamarin.Essentials {
    public readonly struct DisplayInfo {
        public DisplayInfo (double width, double height, double density) { Width = width; Height = height; Density = density; }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay {
        public static DisplayInfo MainDisplayInfo =>
            new DisplayInfo (Device.Info.PixelScreenSize.Width, Device.Info.PixelScreenSize.Height, Device.Info.ScalingFactor);
    }
}
