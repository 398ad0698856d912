using Android.Content;
using Android.Views.InputMethods;
using Widgets.Common;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.KeyboardHelper))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Shows or hides the soft keyboard of the activity in front; without one nothing happens.
    /// </summary>
    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
            var activity = Platform.CurrentActivity;
            if (activity == null)
            {
                return;
            }

            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager?.HideSoftInputFromWindow(activity.Window.DecorView.WindowToken, HideSoftInputFlags.None);
        }

        public void ShowKeyboard()
        {
            var activity = Platform.CurrentActivity;
            if (activity == null)
            {
                return;
            }

            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager?.ShowSoftInput(activity.Window.DecorView, ShowFlags.Implicit);
        }
    }
}
