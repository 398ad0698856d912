/*
 * Android calls this service when the device's push token changes, and the new token is only
 * written to the debug log under Tag.
 */
using Android.App;
using Firebase.Iid;

namespace MobileByMe.Droid.PushNotification
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        private const string Tag = "MyFirebaseIIDService";

        public override void OnTokenRefresh()
        {
            string refreshedToken = FirebaseInstanceId.Instance.Token;
            global::Android.Util.Log.Debug(Tag, $"Refreshed token: {refreshedToken}");
        }
    }
}
