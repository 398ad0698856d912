using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.EditRow
{
    /// <summary>
    /// Row of a setting: its right button opens the setting named by the model's EditCategory.
    /// </summary>
    public class EditRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 4);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (BindingContext is EditRowModel model)
                Tapped(sender, new EditRowIconTapped(RowButton.RightButton, model.EditCategory));
        }
    }
}
