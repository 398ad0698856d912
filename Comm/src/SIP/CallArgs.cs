/*
 * Event data for a call update: the int state is cast to CallStatePCL, and isVideoEnabled is
 * written onto the given call object itself.
 */
using System;

namespace Comm.SIP
{
    public class CallArgs : EventArgs
    {
        public CallArgs(CallPCL lcall, int state, string message, bool isVideoEnabled)
        {
            LCall = lcall;
            CallState = (CallStatePCL) state;
            Message = message;
            LCall.IsVideoEnabled = isVideoEnabled;
        }

        public CallPCL LCall { get; set; }

        public CallStatePCL CallState { get; set; }

        public string Message { get; set; }
    }
}
