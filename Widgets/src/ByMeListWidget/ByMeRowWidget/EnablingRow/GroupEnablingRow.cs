using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.EnablingRow
{
    /// <summary>
    /// Row enabling a whole group of functions at once: its right button is the switch, shown
    /// active while the group is enabled.
    /// </summary>
    public class GroupEnablingRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_local";
            RightButton.SetBinding(CircularButton.IsActiveProperty, nameof(RowModel.IsRightButtonActive));
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
