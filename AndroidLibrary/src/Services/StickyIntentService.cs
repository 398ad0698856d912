using Android.App;
using Android.Content;

namespace AndroidLibrary.Services
{
    /// <summary>
    /// Intent service that asks Android to keep it running (sticky) instead of stopping once its
    /// intents are handled, so the video call and wake-up services stay alive between requests.
    /// </summary>
    public abstract class StickyIntentService : IntentService
    {
        protected StickyIntentService(string name) : base(name)
        {
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);
            return StartCommandResult.Sticky;
        }
    }
}
