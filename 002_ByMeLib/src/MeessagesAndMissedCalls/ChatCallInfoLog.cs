namespace ByMeLib.MeessagesAndMissedCalls
{
    /// <summary>
    /// A call in the gateway's call log; its status tells how the call ended (0: a plain call).
    /// </summary>
    public static class ChatCallInfoLog
    {
        public enum CallStatus
        {
            Missed = 1,
            Success,
            Aborted,
            MissedMaxReached,
            HiddenBecauseLocalNumber,
            Answered
        }
    }
}
