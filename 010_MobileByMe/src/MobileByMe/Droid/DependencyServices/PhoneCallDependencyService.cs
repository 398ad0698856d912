using ByMeLib.Interfaces;
using Xamarin.Forms;

namespace MobileByMe.Droid.DependencyServices
{
    public class PhoneCallDependencyService : IPhoneCallManager
    {
        public bool IsInCall()
        {
            // Only Offhook counts as in a call; a ringing phone returns false, as does a missing
            // telephony service.
            var phoneManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService) as Android.Telephony.TelephonyManager;
            if (phoneManager == null)
            {
                return false;
            }

            return phoneManager.CallState == Android.Telephony.CallState.Offhook;
        }
    }
}
