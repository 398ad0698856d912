using Android.Views;
using ByMeLib.Interfaces;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.SystemManagerAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Turns touch off and on for the window of the activity in front (its not-touchable flag).
    /// </summary>
    public class SystemManagerAndroid : ISystemManager
    {
        // WindowManager.LayoutParams.FLAG_NOT_TOUCHABLE
        private const WindowManagerFlags NotTouchable = (WindowManagerFlags)0x10;

        public void DisableTouch() => Platform.CurrentActivity?.Window?.AddFlags(NotTouchable);

        public void EnableTouch() => Platform.CurrentActivity?.Window?.ClearFlags(NotTouchable);
    }
}
