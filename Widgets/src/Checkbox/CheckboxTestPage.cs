/*
 * A test page with a crimson background whose entire content is one Checkbox built with its
 * defaults.
 */
using Xamarin.Forms;

namespace Widgets.Checkbox
{
    public class CheckboxTestPage : ByMeContentPage
    {
        public CheckboxTestPage()
        {
            BackgroundColor = Color.Crimson;
            this.Content = new Widgets.Checkbox.Checkbox();
        }
    }
}
