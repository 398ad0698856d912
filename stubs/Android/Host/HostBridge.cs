// Stand-in for the Android host: the calls by which Android's side (stubs/AndroidHost, the console
// program that plays Android) attaches contexts and drives an activity's lifecycle.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.OS;

[assembly: InternalsVisibleTo ("AndroidHost")]

namespace Android.App {
    public partial class Activity {
        internal void PerformCreate (Bundle savedInstanceState) => OnCreate (savedInstanceState);
        internal void PerformStart () => OnStart ();
        internal void PerformResume () => OnResume ();
        internal void PerformPause () => OnPause ();
        internal void PerformStop () => OnStop ();
        internal void PerformDestroy () => OnDestroy ();
        internal void PerformNewIntent (Intent intent) { Intent = intent; OnNewIntent (intent); }
        internal void PerformActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);

        /// <summary>The host's part when an activity finishes, and when one asks another for a result.</summary>
        internal static System.Action<Activity> Finished, MovedToBack;
        internal static System.Action<Activity, Intent, int> ResultRequested;
    }
}
