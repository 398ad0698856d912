using Comm.SIP;

namespace Drataza.Android
{
    /// <summary>
    /// DratazaWrapper extensions.
    /// </summary>
    public static class DratazaWrapperExtensions
    {
        /// <summary>
        /// Is the state a call state.
        /// </summary>
        /// <returns>True if the state is a call state, false otherwise.</returns>
        public static bool IsCallRunning(this CallState state)
        {
            // Only these two states count as an active call; ringing, paused and ended states
            // return false.
            return (state == CallState.Connected || state == CallState.StreamsRunning);
        }
    }
}
