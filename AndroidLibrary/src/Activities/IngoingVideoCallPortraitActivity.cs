using Android.App;
using Android.Content.PM;

namespace AndroidLibrary.Activities
{
    /// <summary>
    /// The incoming call screen for smartphones: the same screen as IngoingVideoCallActivity, held
    /// in portrait.
    /// </summary>
    [Activity(Label = "VIEW", Theme = "@style/AppTheme",
             TaskAffinity = "", ExcludeFromRecents = true, LaunchMode = LaunchMode.SingleTask,
      ScreenOrientation = ScreenOrientation.Portrait)]
    public class IngoingVideoCallPortraitActivity : IngoingVideoCallActivity
    {
    }
}
