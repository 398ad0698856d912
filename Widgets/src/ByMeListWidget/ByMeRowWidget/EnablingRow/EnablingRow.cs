using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.EnablingRow
{
    /// <summary>
    /// Row of a function that can be enabled: its right button is the switch, shown active while it
    /// is enabled.
    /// </summary>
    public class EnablingRow : Row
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
