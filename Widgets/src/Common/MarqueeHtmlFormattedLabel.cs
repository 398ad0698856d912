/*
 * A Label subclass with an empty constructor; it does not inherit the HTML label.
 */
using Xamarin.Forms;

namespace Widgets.Common
{
    public class MarqueeHtmlFormattedLabel : Label
    {
        public MarqueeHtmlFormattedLabel()
        {
        }
    }
}
