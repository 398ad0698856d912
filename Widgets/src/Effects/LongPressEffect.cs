using System.Threading;

namespace Widgets.Effects
{
    /// <summary>
    /// Numbers the presses on the long-press buttons, so each press can be told apart in the logs.
    /// </summary>
    public static class LongPressEffect
    {
        private static int _mboxSubIntDown;

        /// <summary>
        /// The number of the next press; every read takes a new one.
        /// </summary>
        public static int NextMboxSubIntDown => Interlocked.Increment(ref _mboxSubIntDown);
    }
}
