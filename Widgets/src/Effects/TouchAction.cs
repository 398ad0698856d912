/*
 * Declares touch enums and a handler delegate. TouchAction gives Down, Up or NotSpecified, while
 * TouchActionType lists six touch phases from Entered to Cancelled.
 */
using Xamarin.Forms;

namespace Widgets.Effects
{
    public enum TouchAction
    {
        Down,
        Up,
        NotSpecified
    }

    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);

    public enum TouchActionType
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Exited,
        Cancelled
    }

}
