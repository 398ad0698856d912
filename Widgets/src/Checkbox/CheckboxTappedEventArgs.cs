/*
 * Event payload for checkbox taps, carrying one settable boolean checked state.
 */
using System;
namespace Widgets.Checkbox
{
    public class CheckboxTappedEventArgs : EventArgs
    {
        public bool IsChecked { get; set; }
    }
}
