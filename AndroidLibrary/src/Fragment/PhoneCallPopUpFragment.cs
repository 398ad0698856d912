using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using ByMeLib.Resx;

namespace AndroidLibrary.Fragment
{
    /// <summary>
    /// Popup added over the call screen when the intercom call is answered during a phone call: it
    /// shows the phone-call warning (as the Forms call panels' popup does) until tapped; the intercom
    /// call keeps ringing until the user answers again.
    /// </summary>
    public class PhoneCallPopUpFragment : AndroidX.Fragment.App.Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var popUp = new TextView(Activity) { Text = AppResources.PhoneCallPopupTitle };
            popUp.Click += (sender, e) => ((AppCompatActivity)Activity).SupportFragmentManager.BeginTransaction().Remove(this).Commit();
            return popUp;
        }
    }
}
