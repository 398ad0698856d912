using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    /// <summary>
    /// Row with a check box: its right button is the box, shown active while it is checked; its tap
    /// reaches the list as Checkbox.
    /// </summary>
    public class CheckBoxRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_check";
            RightButton.SetBinding(CircularButton.IsActiveProperty, nameof(RowModel.IsRightButtonActive));
            Grid.SetColumnSpan(TestiLayout, 4);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (BindingContext is RowModel model)
                model.IsRightButtonActive = !model.IsRightButtonActive;
            Tapped(sender, RowButton.Checkbox);
        }
    }
}
