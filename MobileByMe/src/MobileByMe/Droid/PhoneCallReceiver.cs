/*
 * Watches phone-state broadcasts and tells the call engine to end all its calls whenever a
 * cellular call starts, incoming or outgoing. OnReceive drops null and repeated states.
 * GetCustomCallState then turns the raw state string into a PhoneCallState by comparing it with
 * the previous state, which it keeps in static fields and updates on every call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Telephony;
using AndroidLibrary.Model;
using Drataza.Android;

namespace MobileByMe.Droid
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "android.intent.action.PHONE_STATE" })]
    public class PhoneCallReceiver : BroadcastReceiver
    {
        //The receiver will be recreated whenever android feels like it. We need a static variable to remember data between instantiations
        private static string _lastCallState = TelephonyManager.ExtraStateIdle;

        // Set when a call rang before it went off-hook, so the later IDLE is reported as an
        // incoming end rather than an outgoing one.
        private static bool _isIncoming;

        public override void OnReceive(Context context, Intent intent)
        {
            string customCallState = intent.GetStringExtra(TelephonyManager.ExtraState);

            // A repeated state returns before the static fields are touched, so a second OFFHOOK
            // broadcast cannot end the calls again.
            if (customCallState == null || _lastCallState == customCallState)
                return;

            var callState = GetCustomCallState(customCallState);

            if (callState == PhoneCallState.IncomingCallStrated || callState == PhoneCallState.OutgoingCallStarted)
            {
                DratazaEngine.Instance.TerminateAllCalls();
                global::Comm.Log.LogBroker.Instance.TraceDebug("PHONECALL: terminate all calls");
            }
        }

        private PhoneCallState GetCustomCallState(string state)
        {
            PhoneCallState customCallState = PhoneCallState.Unknown;
            if (state.Equals(TelephonyManager.ExtraStateIdle))
            {
                if (_lastCallState == TelephonyManager.ExtraStateRinging)
                {
                    customCallState = PhoneCallState.MissedCall;
                }
                else if (_isIncoming)
                {
                    customCallState = PhoneCallState.IncomingCallEnded;
                }
                else
                {
                    customCallState = PhoneCallState.OutgoingCallEnded;
                }
            }
            // For example, RINGING then OFFHOOK gives IncomingCallStrated, while IDLE then OFFHOOK
            // gives OutgoingCallStarted.
            if (state.Equals(TelephonyManager.ExtraStateOffhook))
            {
                if (_lastCallState != TelephonyManager.ExtraStateRinging)
                {
                    _isIncoming = false;
                    customCallState = PhoneCallState.OutgoingCallStarted;
                }
                else
                {
                    _isIncoming = true;
                    customCallState = PhoneCallState.IncomingCallStrated;
                }
            }
            if (state.Equals(TelephonyManager.ExtraStateRinging))
            {
                _isIncoming = true;
                customCallState = PhoneCallState.Ringing;
            }

            // Saved for every state, even one that matched no branch and returns Unknown.
            _lastCallState = state;
            return customCallState;
        }
    }
}
