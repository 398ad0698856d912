namespace Comm.SIP
{
    /// <summary>
    /// How a call ended, as stored in the call log.
    /// </summary>
    public enum CallStatusPCL
    {
        Unknown,
        Success,
        Aborted,
        Missed,
        Declined,
        EarlyAborted,
        AcceptedElsewhere,
        Accepted
    }
}
