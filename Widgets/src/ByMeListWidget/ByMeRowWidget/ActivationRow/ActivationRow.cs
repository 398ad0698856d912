using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ActivationRow
{
    /// <summary>
    /// Row of a function that can be switched on and off: its right button is the switch, shown
    /// active while the function is on.
    /// </summary>
    public class ActivationRow : Row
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
