namespace ByMeLib.MeessagesAndMissedCalls
{
    /// <summary>
    /// A call in the gateway's call log; its status tells how the call ended (0: a plain call; 2:
    /// missed, as the stored call history counts it).
    /// </summary>
    public static class ChatCallInfoLog
    {
        public enum CallStatus
        {
            Missed = 2,
            Success,
            Aborted,
            MissedMaxReached,
            HiddenBecauseLocalNumber,
            Answered
        }
    }
}
