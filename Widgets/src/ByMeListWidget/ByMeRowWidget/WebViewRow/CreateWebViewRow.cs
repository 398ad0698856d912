using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.WebViewRow
{
    /// <summary>
    /// Row that adds a new web page: its right button shows the add icon.
    /// </summary>
    public class CreateWebViewRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_add";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
