/*
 * Subclass of the HTML-rendering label; it adds no behaviour of its own.
 */
namespace Widgets.Common
{
    public class CustomHtmlFormattedLabel : HtmlFormattedLabel
    {
        public CustomHtmlFormattedLabel()
        {

        }

    }
}
