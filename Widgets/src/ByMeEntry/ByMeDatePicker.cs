/*
 * Subclasses the Xamarin.Forms DatePicker without adding any members or behavior.
 */
using Xamarin.Forms;

namespace Widgets.ByMeEntry
{
    public class ByMeDatePicker : DatePicker
    {

        public ByMeDatePicker()
        {
        }

    }
}
