namespace Comm.SIP
{
    /// <summary>
    /// How a call ended, as stored in the call log: the engine's numbers (missed is 2, as the
    /// missed-call query reads it); an answered call is the engine's Success, read as Accepted.
    /// </summary>
    public enum CallStatusPCL
    {
        Unknown = -1,
        Success,
        Aborted,
        Missed,
        Declined,
        EarlyAborted,
        AcceptedElsewhere,
        Accepted = Success
    }
}
