/*
 * Declares a distinct exception type with only the standard constructors and no extra data, so
 * callers can catch it separately.
 */
using System;

namespace ByMeLib.Connections
{
    public class ByMeIpcTimeoutException : Exception
    {
        public ByMeIpcTimeoutException() {}
        public ByMeIpcTimeoutException(string message) : base(message) {}
        public ByMeIpcTimeoutException(string message, Exception inner) : base(message, inner) {}
    }
}
