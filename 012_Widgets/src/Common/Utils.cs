using ByMeLib.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.Common
{
    /// <summary>
    /// Helpers shared by the widgets and pages.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// Tells the user, on the main thread, that the operation needs a connection that is not
        /// there; with no page shown nothing happens.
        /// </summary>
        public static void ShowCloudUnreachablePopup()
        {
            MainThread.BeginInvokeOnMainThread(() =>
                Application.Current?.MainPage?.DisplayAlert(AppResources.Attention, AppResources.FailOpNoConnectivityDescription, AppResources.Ok));
        }
    }
}
