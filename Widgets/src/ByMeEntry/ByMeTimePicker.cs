/*
 * Subclasses the Xamarin.Forms TimePicker without adding members or behavior.
 */
using Xamarin.Forms;

namespace Widgets.ByMeEntry
{
    public class ByMeTimePicker : Xamarin.Forms.TimePicker
    {
        public ByMeTimePicker()
        {
        }

    }
}
