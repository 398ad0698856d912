using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.WebViewRow
{
    /// <summary>
    /// Row of a web page: RightButton opens the page, SecondRightButton edits it.
    /// </summary>
    public class WebViewRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_raggiungi";
            SecondRightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
