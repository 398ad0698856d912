namespace Comm.SIP
{
    /// <summary>
    /// State of a call as the SIP engine reports it. CallArgs casts the engine's state number to
    /// this type, so each value carries the engine's number for that state; ReleasedByRemote comes
    /// after the engine's own states.
    /// </summary>
    public enum CallStatePCL
    {
        IncomingReceived = 1,
        Connected = 7,
        StreamsRunning = 8,
        Paused = 10,
        Transferring = 12,
        Error = 13,
        End = 14,
        UpdatedByRemote = 16,
        IncomingEarlyMedia = 17,
        Released = 19,
        ReleasedByRemote = 23
    }
}
