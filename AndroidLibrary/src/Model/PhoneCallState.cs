namespace AndroidLibrary.Model
{
    /// <summary>
    /// Phone (GSM) call states as PhoneCallReceiver reads them from the telephony broadcasts.
    /// </summary>
    public enum PhoneCallState
    {
        Unknown,
        Ringing,
        IncomingCallStrated,
        IncomingCallEnded,
        OutgoingCallStarted,
        OutgoingCallEnded,
        MissedCall
    }
}
