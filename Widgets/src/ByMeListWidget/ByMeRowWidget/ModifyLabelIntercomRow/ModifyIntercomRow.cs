using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow
{
    /// <summary>
    /// Row of a video entry phone device: its right button opens the editor of the device's label.
    /// </summary>
    public class ModifyIntercomRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 4);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (BindingContext is ModifyIntercomRowModel model)
                Tapped(sender, new ModifyIntercomRowIconTapped(RowButton.RightButton, model));
        }
    }
}
