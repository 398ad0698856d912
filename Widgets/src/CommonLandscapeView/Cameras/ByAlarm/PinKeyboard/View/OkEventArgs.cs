/*
 * Holds a PIN string, fixed at construction, for handlers reading Pin.
 */
using System;
namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View
{
    public class OkEventArgs : EventArgs
    {
        public string Pin { get; }
        public OkEventArgs(string pin)
        {
            Pin = pin;
        }
    }
}
