/*
 * Immutable event data holding one on/off flag, set once at construction.
 */
using System;

namespace Widgets.LeftTopMenuWidget
{
    public class TransparentLayerArgs : EventArgs
    {
        public bool Active { get; }

        public TransparentLayerArgs(bool active)
        {
            Active = active;
        }
    }
}
