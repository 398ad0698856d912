/*
 * Event arguments carrying a single DateFormat, fixed at construction through a get-only property.
 */
using static ByMeLib.Constants;
using System;
namespace Widgets.OptionsListTemplate.ItemControls
{
    public class DateArgs : EventArgs
    {
        public DateFormat DateFormat { get; }
        public DateArgs(DateFormat dateFormat)
        {
            DateFormat = dateFormat;
        }
    }
}
