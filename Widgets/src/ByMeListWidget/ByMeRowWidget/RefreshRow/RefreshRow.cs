using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.RefreshRow
{
    /// <summary>
    /// Row that reloads its list: its right button asks for the refresh.
    /// </summary>
    public class RefreshRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_reset";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
