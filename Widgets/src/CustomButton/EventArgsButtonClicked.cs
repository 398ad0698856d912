using System;
using Widgets.Effects;

namespace Widgets.CustomButton
{
    /// <summary>
    /// Raised by the buttons on press (TouchAction.Down, Tapped only) and on release (TouchAction.Up,
    /// Tapped and then Clicked).
    /// </summary>
    public class EventArgsButtonClicked : EventArgs
    {
        public EventArgsButtonClicked(TouchAction touchAction)
        {
            TouchAction = touchAction;
        }

        public TouchAction TouchAction { get; }
    }
}
