/*
 * Turns broadcast intents into .NET events for a call screen. A close action raises CloseActivity
 * with the call id, and a label-update action raises UpdateActivity with the caller id, name, call
 * id and plate flag. Intents with any other action, or with no action, are ignored.
 */
using Android.Content;
using Comm.Log;
using Object = System.Object;

namespace AndroidLibrary.Activities
{
    class IngoingCallReceiver : BroadcastReceiver {    
        public event System.EventHandler<EventArgsActivityClose> CloseActivity; 
        public event System.EventHandler<EventArgsActivityUpdate> UpdateActivity; 
  
        public override void OnReceive(Context context, Intent intent) {

            // A null intent or action matches no case, so no event is raised.
            switch (intent?.Action)
            {
                case "drataza.close":
                {
                    var callId = intent.GetStringExtra("drataza.callid");
                    LogBroker.Instance.TraceDebug($"CHIAMATA CLOSE ACTIVITY IS: {CloseActivity}, callID = {callId}", true);
                    CloseActivity?.Invoke(this, new EventArgsActivityClose(callId));
                    break;
                }
                case "UpdateCallLabel":
                {
                    // Missing extras fall back to -1 for the id and true for the plate flag, and
                    // strings become null.
                    UpdateActivity?.Invoke(
                        this,
                        new EventArgsActivityUpdate(
                            idSf: intent.GetIntExtra("drataza.caller_idsf", -1),
                            callerName: intent.GetStringExtra("drataza.caller_name"),
                            callId: intent.GetStringExtra("drataza.callid"),
                            isCallerPlate: intent.GetBooleanExtra("drataza.is_caller_plate", true)));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Immutable snapshot of the extras, built once per broadcast.
    /// </summary>
    class EventArgsActivityUpdate
    {
        public string CallerName { get; }
        public bool IsCallerPlate { get; }
        public string CallId { get; }
        public int Idsf { get; }

        public EventArgsActivityUpdate(int idSf, string callerName,string callId, bool isCallerPlate)
        {
            Idsf = idSf;
            CallerName = callerName;
            CallId = callId;
            IsCallerPlate = isCallerPlate;
        }
    }

    class EventArgsActivityClose
    {
        public string CallId { get; }
        
        public EventArgsActivityClose(string callId)
        {
            CallId = callId;
        }
    }
}
