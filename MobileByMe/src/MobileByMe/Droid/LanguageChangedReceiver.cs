/*
 * When the system locale changes, resets navigation, restarts the main activity and reruns
 * connection setup so the app is rebuilt in the new language.
 */
using Android.App;
using Android.Content;

using ByMeLib.Connections;
using ByMeLib.NavigationManager;

using Comm.Log;

using MobileByMe.Interfaces;


using Widgets.ByMeGridWidget;

using Xamarin.Forms;

namespace MobileByMe.Droid
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { Intent.ActionLocaleChanged })]
    public class LanguageChangedReceiver : BroadcastReceiver
    {
        // Because this is async void, OnReceive returns to Android at the first await, and the
        // remaining steps run later.
        public override async void OnReceive(Context context, Intent intent)
        {
            LogBroker.Instance.TraceDebug("System language changed");

            // Set before any await, so the flag is in place before the entry point is called again
            // below.
            ConnectionSetupService.Instance.LanguageJustChanged = true;
            // Cached navigation streams are dropped and the stack popped to root before the main
            // activity is finished and brought back to front.
            NavigationStreamFactory.InvalidateAllNavigationStreams();
            await NavigationManager.PopToRootAsync("OnReceive");

            DependencyService.Get<IPlatformsHelper>()
                             .FinishMainActivity();
            DependencyService.Get<IPlatformsHelper>()
                             .ForceMainActivityToFront();

            // Called from the main thread, the entry point runs in the background and its failures
            // are not awaited here.
            ConnectionSetupService.Instance.MobileEntryPoint(true);
        }
    }
}
