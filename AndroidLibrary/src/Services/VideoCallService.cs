/*
 * An Android intent service that registers the Drataza engine listener while started and turns
 * incoming call events into screens, ringing and close broadcasts. TryStart and Stop send start
 * and stop action intents through RunAction. On the start action OnHandleIntent puts the service
 * in the foreground, initialises the engine, and adds this object as listener and
 * SipMessagesManager as SIP handler. OnCall then reacts to each state of an incoming call.
 * _targetCallId and _callTransferedByRemote carry state between successive OnCall invocations, so
 * a Transferring event only takes effect through the UpdatedByRemote event that follows it. When a
 * call ends, CloseCall stops ringing and broadcasts CloseActivityAction with the call id.
 */
using System;
using System.Diagnostics;
using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Android.OS;
using AndroidLibrary.Activities;
using AndroidLibrary.Helpers;
using AndroidX.Core.App;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Common;
using Comm.Log;
using Comm.SIP;
using Drataza.Android;
using Java.Net;
using static ByMeLib.Database.VideoGatewayHelper;
using Widgets.CommonLandscapeView.VideoCall;
using Widgets.Common.CommonBehaviour;


namespace AndroidLibrary.Services
{
    /// <summary>
    /// Sticky intent service that owns the Drataza listener while started. IsStarted is static, so
    /// it tracks the process rather than one instance, and a start request while it is set is
    /// ignored.
    /// </summary>
    [Service]
    public class VideoCallService : StickyIntentService, IDratazaListener
    {
        /// <summary>
        /// The call this service follows: the first incoming call while unset, replaced on a remote
        /// transfer, and cleared on End or Error unless a transfer is pending. Connected stops the
        /// ringtone only for this id.
        /// </summary>
        private string _targetCallId;
        private bool _callTransferedByRemote;
        public static bool IsStarted { get; private set; }
        /// <summary>
        /// When an intent handed to OnNewIntent carries this extra key, IsStarted is set.
        /// </summary>
        public const string ServiceStartedKey = "has_drataza_service_been_started";
        private const string ChannelId = "ByMeNotificationChannel";
        private const string CallsChannelId = "ByMeNotificationChannel_Calls";
        /// <summary>
        /// Read by the start action and passed to DratazaEngine.Init, which receives null when the
        /// extra is absent.
        /// </summary>
        private const string CaNameKey = "Drataza.ca_ame";
        private const string IsTablet = "drataza.is_tablet";
        private const string ActionStartService = "Drataza.action.START_VIDEOCALL_SERVICE";
        private const string ActionStopService = "Drataza.action.STOP_VIDEOCALL_SERVICE";
        private const int DratazaServiceRunningNotificationId = 10000;
        private PowerManager _powerManager;
        private NotificationManagerCompat _notificationManager;
        public VideoCallService() : base("VideoCallService")
        {
            
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Both managers are fetched only above API 28. On older versions they stay null, and
            // the ?. calls below skip them.
            if ((int)Android.OS.Build.VERSION.SdkInt > 28)
            {
                this._notificationManager = NotificationManagerCompat.From(this);
                this._powerManager = (PowerManager)GetSystemService(Service.PowerService);
            }

            LogBroker.Instance.TraceInfo("OnCreate: the service is initializing.");

            // If the app is flagged as crashed, the service leaves the foreground and stops itself
            // straight away.
            if (!ByMeLibUtils.IsAppNotCrashed)
            {
                LogBroker.Instance.TraceInfo("OnCreate: the service is stopping.");
                StopForeground(true);
                StopSelf();
            }
        }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means no client can bind.
            return null;
        }

        protected override void OnHandleIntent(Intent intent)
        {
            if (intent == null || intent.Action == null)
            {
                LogBroker.Instance.TraceInfo("Intent is null, cannot enable drataza!");
                return;
            }

            if (intent.Action.Equals(ActionStartService))
            {
                // A repeated start is ignored, so the listener and SIP handler are added only
                // once.
                if (IsStarted)
                {
                    LogBroker.Instance.TraceInfo("The service is already running.");
                    return;
                }

                LogBroker.Instance.TraceInfo("The service is starting.");


                // If the foreground registration fails, the engine is left untouched and IsStarted
                // stays false, so a later start tries again.
                var result = RegisterForegroundService();
                if (!result)
                {
                    LogBroker.Instance.TraceError("The foreground service cannot be registered");
                    return;
                }

                try
                {
                    // Init runs only if the engine is not already initialised, for example by an
                    // earlier start.
                    if (!DratazaEngine.Instance.IsInitialized)
                    {
                        DratazaEngine.Instance.Init(intent.GetStringExtra(CaNameKey), intent.GetBooleanExtra(IsTablet, false));
                    }
                    DratazaEngine.Instance.AddDratazaListener(this);
                    DratazaEngine.Instance.AddSipMessageHandler(SipMessagesManager.Instance);
                    // Set only after both registrations succeed. If any of them throws, the
                    // exception is logged and IsStarted stays false.
                    IsStarted = true;
                }
                catch (Exception exception)
                {
                    Utils.TraceException(exception);
                }
            }
            else if (intent.Action.Equals(ActionStopService))
            {
                LogBroker.Instance.TraceInfo("The service is stopping.");
                // On API 26 and up RunAction starts the service with StartForegroundService, which
                // Android requires to be followed by StartForeground. That is why the stop path
                // registers too before leaving the foreground.
                RegisterForegroundService();
                StopForeground(true);
                // The listener and handler are removed only if a start completed and added them.
                if (IsStarted)
                {
                    DratazaEngine.Instance.RemoveDratazaListener(this);
                    DratazaEngine.Instance.RemoveSipMessageHandler(SipMessagesManager.Instance);
                }

                StopSelf();
                IsStarted = false;
            }
        }

        public void OnRegistration(RegistrationStatePcl statePCL, string message)
        {
            
        }

        public void OnError(ErrorTypes type)
        {
            
        }

        /// <summary>
        /// Because this is async void, the engine cannot await it. Everything after the early media
        /// await, including the ringtone check, runs once that call completes.
        /// </summary>
        public async void OnCall(CallArgs args)

        {
            LogBroker.Instance.TraceDebug($"CHIAMATA ONCALL ");

            
            // A negative call count skips state handling and broadcasts the ForceAllClose close
            // request instead.
            if (DratazaEngine.Instance.CallsNb() >= 0)
            {
                var state = args.CallState;
                var callId = args.LCall.CallId;
                var setting = args.LCall.IsDirectionIncoming;
                
                LogBroker.Instance.TraceDebug($"CHIAMATA IF");
                LogBroker.Instance.TraceDebug(setting
                    ? $"Call from {args.LCall.UsernameCaller} - state: {state}"
                    : $"Call to {args.LCall.UsernameCaller} - state: {state}");

                // Outgoing calls are ignored for every state, including End.
                if (!setting)
                {
                    return;
                }

                switch (state)
                {
                    case CallStatePCL.IncomingReceived:
                        // A second incoming call while a target is set leaves the target on the
                        // first call.
                        if (this._targetCallId == null)
                        {
                            this._targetCallId = callId;
                        }

                        Intent dialogIntent;
                        // Smartphones get the portrait activity, and every other device type gets
                        // IngoingVideoCallActivity.
                        if (DratazaEngine.Instance.DeviceType != DeviceType.Smartphone)
                            dialogIntent = new Intent(this, typeof(IngoingVideoCallActivity));
                        else
                            dialogIntent = new Intent(this, typeof(IngoingVideoCallPortraitActivity));

                        // Fills the caller extras, and the returned caller plate flag is passed on
                        // to the early media accept.
                        var IsShared = SetCallerIntentData(args, dialogIntent);
                        // NewTask is needed to start an activity from a service context.
                        dialogIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.NewDocument);

                        // If the accept fails, no screen or notification is shown, but the
                        // ringtone check and IsInCall below still run.
                        var success = await DratazaEngine.Instance.AcceptEarlyMediaWithPriority(args.LCall, IsShared);
                        if (success)
                        {
                            // From API 29 Android restricts activity starts from the background.
                            // Above 28 the activity opens directly only when the screen is
                            // interactive and the app is not in standby, and otherwise a
                            // full-screen call notification is posted.
                            if ((int)Android.OS.Build.VERSION.SdkInt<= 28)
                            {
                                StartActivity( dialogIntent);
                            }
                            else
                            {
                                if (this._powerManager?.IsInteractive == true && !ByMeLibUtils.IsInStandby)
                                {
                                    StartActivity(dialogIntent);
                                }
                                else
                                {
                                    CreateCallNotification(dialogIntent);
                                }

                            }
                        }
                        // This checks the target call, not necessarily the call being handled. For
                        // a second incoming call it tests whether the first one is running.
                        if (!DratazaEngine.Instance.IsCallRunning(this._targetCallId))
                        {
                            LogBroker.Instance.TraceDebug($"RINGTONE: try ring");
                            RingtonePlayer.Instance.TryRing(args.LCall.UsernameCaller);
                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug($"RINGTONE: NOT ring");
                        }
                        ByMeLibUtils.IsInCall = true;
                        break;

                    // A remote transfer is only flagged here. The remote's update of the call that
                    // follows (UpdatedByRemote) uses the flag to retarget the call and relabel
                    // open screens.
                    case CallStatePCL.Transferring:
                        this._callTransferedByRemote = true;
                        break;

                    case CallStatePCL.UpdatedByRemote:
                        // An UpdatedByRemote event with no Transferring before it changes nothing.
                        if (!this._callTransferedByRemote)
                        {
                            break;
                        }

                        this._targetCallId = callId;
                        this._callTransferedByRemote = false;
                        // Open call screens get the new caller extras and call id through an
                        // UpdateLabelAction broadcast.
                        var bcastIntent = new Intent(VideoCallConstants.UpdateLabelAction);

                        SetCallerIntentData(args, bcastIntent);

                        SendBroadcast(bcastIntent);
                        break;


                    case CallStatePCL.Connected:
                        if (this._targetCallId == callId)
                        {
                            RingtonePlayer.Instance.TryStop();
                        }
                        break;

                    case CallStatePCL.Error:
                    case CallStatePCL.End:
                        // The target is cleared only when no transfer is pending. History saving
                        // and CloseCall run for every incoming call that ends or fails.
                        if (this._targetCallId == callId && !this._callTransferedByRemote)
                        {
                            this._targetCallId = null;
                            this._callTransferedByRemote = false;
                        }
                        LogBroker.Instance.TraceDebug($"CHIAMATA SWITCH END");
                        SFVideoentryphoneBehaviour.SaveHistory(args.LCall);
                        CloseCall(callId);
                        break;
                    case CallStatePCL.Released:
                        LogBroker.Instance.TraceDebug($"CHIAMATA SWITCH RELEASED");
                        break;

                    default:
                        break;
                }
            }else
            {
                LogBroker.Instance.TraceDebug($"CHIAMATA ELSE");
                CloseCall(VideoCallConstants.ForceAllClose);

            }
        }

        /// <summary>
        /// Looks up caller details from the caller user name and puts four extras on the given
        /// intent. A null LCall passes null for the user name and the call id. The return value is
        /// the caller plate flag.
        /// </summary>
        public static bool SetCallerIntentData(CallArgs args, Intent bcastIntent)
        {
            var (callerIDSF, callerName, isCallerPlate) = VideoGatewayHelper.GetCallerInfo(args.LCall?.UsernameCaller);
            bcastIntent.PutExtra(VideoCallConstants.CallerIdsfKey,callerIDSF);
            bcastIntent.PutExtra(VideoCallConstants.CallerNameKey,callerName);
            bcastIntent.PutExtra(VideoCallConstants.IsCallerPlateKey, isCallerPlate);
            bcastIntent.PutExtra(VideoCallConstants.CallIdKey, args.LCall?.CallId);
            
            return isCallerPlate;

        }

        /// <summary>
        /// Static, and it only ever sets IsStarted and never clears it.
        /// </summary>
        public static void OnNewIntent(Intent intent)
        {
            var extras = intent?.Extras;
            if (extras?.ContainsKey(ServiceStartedKey) == true)
            {
                IsStarted = true;
            }
        }

        public static void TryStart(Activity activity, bool isTablet, string caName = null)
        {
            RunAction(activity, ActionStartService, isTablet, caName);
        }

        public static void Stop(Activity activity)
        {
            RunAction(activity, ActionStopService, false);
        }

        /// <summary>
        /// Stop passes isTablet as false and no caName, so only the action and the tablet flag
        /// travel. From API 26 the foreground start obliges the service to call StartForeground,
        /// which OnHandleIntent does for both actions.
        /// </summary>
        private static void RunAction(Context context, string action, bool isTablet, string caName = null)
        {
            var intent = new Intent(context, typeof(VideoCallService));
            if (caName != null)
            {
                intent.PutExtra(CaNameKey, caName);
            }

            intent.PutExtra(IsTablet, isTablet);
            intent.SetAction(action);

            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }

        /// <summary>
        /// Prefers the label string resource, falls back to the non-localised label, and returns
        /// null when neither exists.
        /// </summary>
        private static string GetApplicationName(Context context)
        {
            var info = context.ApplicationInfo;
            var stringId = info?.LabelRes;
            if (stringId != null && stringId != 0)
            {
                return context.GetString(stringId.Value);
            }

            return info?.NonLocalizedLabel?.ToString();
        }
        
        private bool RegisterForegroundService()
        {
            try
            {

                var builder = new Notification.Builder(this)
                    .SetContentTitle(GetApplicationName(this))
                    .SetOngoing(true);

                // The small icon is left out on device types where IsMts is true.
                if (!DratazaEngine.GetDeviceType(false).IsMts())
                {
                    builder=builder.SetSmallIcon(Resource.Drawable.by_cloud_push);
                }

                if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
                {
                    // Notification channels exist only from API 26, so the channel id is set only
                    // there.
                    builder=builder.SetChannelId(ChannelId);
                }

                var notification = builder.Build();

                StartForeground(DratazaServiceRunningNotificationId, notification);

                return true;
            }
            catch (Exception exception)
            {
                // Any failure is logged and reported as false, and the caller then leaves the
                // engine untouched.
                Utils.TraceException(exception);
                return false;
            }

        }

        private void CreateCallNotification(Intent dialogIntent)
        {
            // The Immutable flag is required for pending intents from API 31 on. Request code 0
            // with UpdateCurrent means a matching pending intent gets its extras replaced.
            var fullScreenIntent = PendingIntent.GetActivity(this, 0, dialogIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            var builder = new NotificationCompat.Builder(this, CallsChannelId)
                .SetContentTitle(AppResources.CallArrivingTitle + " " + dialogIntent.GetStringExtra(VideoCallConstants.CallerNameKey))
                .SetSmallIcon(Resource.Drawable.by_cloud_push)
                .SetContentText(AppResources.VideoCallNotificationDescription)
                .SetAutoCancel(true)
                .SetPriority((int)NotificationPriority.Max)
                .SetCategory(Notification.CategoryCall)
                .SetFullScreenIntent(fullScreenIntent, true);

            // The notification id is the hash of the call id string, and CloseCall cancels with
            // the same hash. Without a call id extra, no notification is posted.
            var notificationId = dialogIntent.GetStringExtra(VideoCallConstants.CallIdKey)?.GetHashCode();
            if (notificationId != null)
                this._notificationManager?.Notify(notificationId.Value, builder.Build());
        }

        /// <summary>
        /// Stops ringing, turns off the speakerphone, broadcasts the close request with the call
        /// id, and clears IsInCall.
        /// </summary>
        private void CloseCall(string callId)
        {
            RingtonePlayer.Instance.TryStop();
            DratazaEngine.Instance.DisableSpeakerPhone();
            var intent = new Intent(VideoCallConstants.CloseActivityAction);
            intent.PutExtra(VideoCallConstants.CallIdKey, callId);
            SendBroadcast(intent);
            ByMeLibUtils.IsInCall = false;
            // ForceAllClose belongs to no single notification, so cancelling is skipped for it.
            // Below API 29 no call notifications are posted, so cancelling is skipped there too.
            if ((int)Android.OS.Build.VERSION.SdkInt > 28 && callId != VideoCallConstants.ForceAllClose)
            {
                var notificationId = callId.GetHashCode();
                this._notificationManager?.Cancel(notificationId);
            }
        }
    }
}
