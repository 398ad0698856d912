namespace Comm.SIP
{
    public enum ErrorTypes
    {
        /// <summary>
        /// Raised through IDratazaListener.OnError when a core iteration fails.
        /// </summary>
        CoreIterateFailed,
        /// <summary>
        /// Raised when the SIP account cannot register.
        /// </summary>
        RegistrationFailed
    }
}
