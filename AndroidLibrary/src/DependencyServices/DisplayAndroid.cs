using Android.Views;
using Xamarin.Essentials;

namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Keeps the screen of the activity in front on (or lets it turn off), as the call screen needs
    /// while it is shown.
    /// </summary>
    public partial class DisplayAndroid
    {
        public void SetDisplayOn(bool value)
        {
            var window = Platform.CurrentActivity?.Window;
            if (window == null)
            {
                return;
            }

            if (value)
            {
                window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }
    }
}
