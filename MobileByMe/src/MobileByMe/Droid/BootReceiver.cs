/*
 * Starts the wake-up service when the device finishes booting or the app package is replaced,
 * logging each accepted broadcast.
 */
using Android.App;
using Android.Content;

using Comm.Log;

using MobileByMe.Droid.Services;

namespace MobileByMe.Droid
{
    /// <summary>
    /// Android Boot Receiver.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[]
    {
        Intent.ActionBootCompleted,
        Intent.ActionMyPackageReplaced,
    })]
    public class BootReceiver : BroadcastReceiver
    {
        /// <inheritdoc/>
        public override void OnReceive(Context context, Intent intent)
        {
            // Only the two actions in the intent filter start the service; any other action is
            // ignored without logging.
            if (intent.Action.Equals(Intent.ActionBootCompleted)
                || intent.Action.Equals(Intent.ActionMyPackageReplaced))
            {
                LogBroker.Instance.TraceInfo("OnReceive: the receiver is invoked.");

                this.StartService(context);
            }
        }

        private void StartService(Context context)
        {
            WakeUpService.TryStart(context);
        }
    }
}
