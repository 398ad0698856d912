using System;
using System.Globalization;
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

        /// <summary>
        /// A value as shown to the user: the current culture's digits with at most two decimals
        /// and no trailing zeros, e.g. 12.50 gives "12.5" (or "12,5").
        /// </summary>
        public static string DecimalToString(this decimal value) =>
            value.ToString("0.##", CultureInfo.CurrentCulture);

        /// <summary>
        /// Builds a view, tracing instead of throwing when building fails, so the page still opens.
        /// </summary>
        public static void SafeViewInitialization(Action initialization)
        {
            try
            {
                initialization();
            }
            catch (Exception e)
            {
                Comm.Common.Utils.TraceException(e);
            }
        }
    }
}
