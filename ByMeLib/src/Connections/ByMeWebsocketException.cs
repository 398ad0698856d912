/*
 * Declares a distinct exception type with only the standard constructors and no extra data, so
 * callers can catch it separately.
 */
using System;

namespace ByMeLib.Connections
{
    public class ByMeWebsocketException : Exception
    {
        public ByMeWebsocketException() {}
        public ByMeWebsocketException(string message) : base(message) {}
        public ByMeWebsocketException(string message, Exception inner) : base(message, inner) {}
    }
}
