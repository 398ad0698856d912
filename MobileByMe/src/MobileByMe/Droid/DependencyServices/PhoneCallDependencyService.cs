/*
 * Tells shared code whether a call is in progress by reading the Android telephony call state, and
 * registers itself with the Xamarin.Forms dependency service under IPhoneCallManager.
 */
using ByMeLib.Interfaces;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(MobileByMe.Droid.DependencyServices.PhoneCallDependencyService))]
namespace MobileByMe.Droid.DependencyServices
{
    public class PhoneCallDependencyService : IPhoneCallManager
    {
        public bool IsInCall()
        {
            var phoneManager = global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.TelephonyService) as global::Android.Telephony.TelephonyManager;
            if (phoneManager == null)
            {
                return false;
            }

            // Only Offhook counts as in a call, so a ringing or idle line returns false.
            return phoneManager.CallState == global::Android.Telephony.CallState.Offhook;
        }
    }
}
