/*
 * Passes a tapped NumberButton's Text to Tapped handlers as PressedButton, fixed at construction.
 */
using System;
namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View
{
    public class NumberButtonEventArgs : EventArgs
    {
        public string PressedButton { get; }
        public NumberButtonEventArgs(string text)
        {
            PressedButton = text;
        }
    }
}
