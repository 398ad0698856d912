/*
 * Event arguments carrying one HourFormat in a public readonly field set by the constructor.
 */
using static ByMeLib.Constants;
using System;
namespace Widgets.OptionsListTemplate.ItemControls
{
    public class HourArgs : EventArgs
    {
        public readonly HourFormat HourFormat;
        public HourArgs(HourFormat hourFormat)
        {
            HourFormat = hourFormat;
        }
    }
}
