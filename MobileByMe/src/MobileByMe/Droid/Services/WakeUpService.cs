/*
 * A sticky intent service whose only state is the static IsStarted flag, which start and stop
 * requests set and clear. TryStart and Stop send the service an intent carrying an action string,
 * and OnHandleIntent reads that action to change the flag. OnNewIntent lets an activity mark the
 * service as started when its launch intent carries ServiceStartedKey.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidLibrary.Services;
using Comm.Log;
using Xamarin.Forms;

namespace MobileByMe.Droid.Services
{
    [Service]
    public class WakeUpService : StickyIntentService
    {
        public static bool IsStarted { get; private set; }

        private const string ActionStartService = "START_WAKEUP_SERVICE";
        private const string ActionStopService = "STOP_WAKE_SERVICE";

        public const string ServiceStartedKey = "service_been_started";

        public WakeUpService() : base(nameof(WakeUpService))
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            LogBroker.Instance.TraceInfo("OnCreate: the service is initializing.");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            LogBroker.Instance.TraceInfo("OnDestroy: the service is destroying.");
        }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means clients cannot bind, so the service is driven only by started
            // intents.
            return null;
        }

        protected override void OnHandleIntent(Intent intent)
        {
            // A missing intent or action is treated as a start request.
            bool isStartActionOrNull = intent == null || intent.Action == null || intent.Action.Equals(ActionStartService);
            if (isStartActionOrNull)
            {
                // Repeated start requests are logged and ignored, so the flag is set only once.
                if (IsStarted)
                {
                    LogBroker.Instance.TraceInfo("The service is already running.");
                    return;
                }

                LogBroker.Instance.TraceInfo("The service is starting.");
                IsStarted = true;
            }
            else if (intent.Action.Equals(ActionStopService) && IsStarted)
            {
                // A stop is acted on only while IsStarted is true; any other action, or a stop
                // while not started, leaves everything unchanged.
                LogBroker.Instance.TraceInfo("The service is stopping.");
                StopSelf();
                IsStarted = false;
            }
        }

        public static void OnNewIntent(Intent intent)
        {
            Bundle extras = intent?.Extras;
            // Only the key's presence matters, not its value; a null intent or missing extras
            // leave the flag as it was.
            bool serviceStarted = extras?.ContainsKey(ServiceStartedKey) ?? false;
            if (serviceStarted)
            {
                IsStarted = true;
            }
        }

        public static void TryStart(Context context)
        {
            RunAction(context, ActionStartService);
        }

        public static void Stop(Context context)
        {
            RunAction(context, ActionStopService);
        }

        private static void RunAction(Context context, string action)
        {
            Intent intent = new Intent(context, typeof(WakeUpService));
            intent.SetAction(action);
            context.StartService(intent);
        }
    }
}
