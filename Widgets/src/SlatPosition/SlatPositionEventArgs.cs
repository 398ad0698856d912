using System;

namespace Widgets.SlatPosition
{
    /// <summary>
    /// Slat Position Event Args
    /// </summary>
    public class SlatPositionEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the slat position carried by the event.
        /// </summary>
        public double Value { get; set; }
    }
}
