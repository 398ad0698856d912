/*
 * Keeps the main activity passed to SetMainActivity so shared code can close it, finish it or
 * bring it forward. Until SetMainActivity has been called, each of these actions does nothing, and
 * CloseMainActivity also logs a warning.
 */
using Android.App;
using Android.Content;
using MobileByMe.Droid;
using MobileByMe.Interfaces;
using Xamarin.Forms;
[assembly: Dependency(typeof(PlatformsHelper))]

namespace MobileByMe.Droid
{
    public class PlatformsHelper : IPlatformsHelper
    {
        private Activity _mainActivity;

        public void CloseMainActivity()
        {
           if (_mainActivity != null)
            {
                _mainActivity.OnBackPressed();
            } else
            {
                global::Comm.Log.LogBroker.Instance.TraceWarning("MainActivity is NULL");
            }
        }

        public void SetMainActivity(object mainActivity)
        {
            // Any other object is ignored and the activity stored earlier is kept.
            if (mainActivity is MainActivity)
            {
                _mainActivity = mainActivity as MainActivity;
            }
        }

        public void ForceMainActivityToFront()
        {
            var intent = new Intent(global::Android.App.Application.Context, typeof(MainActivity));
            // ReorderToFront moves an existing instance to the top of its task instead of creating
            // a new one.
            intent.SetFlags(ActivityFlags.ReorderToFront);
            _mainActivity?.StartActivityIfNeeded(intent, 0);
        }

        public void FinishMainActivity()
        {
            _mainActivity?.Finish();
        }
    }
}
