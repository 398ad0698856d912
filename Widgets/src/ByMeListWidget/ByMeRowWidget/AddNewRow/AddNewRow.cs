using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AddNewRow
{
    /// <summary>
    /// Row heading a list that creates a new item: its right button shows the add icon and its tap
    /// reaches the list as a plain RightButton tap.
    /// </summary>
    public class AddNewRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_add";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
