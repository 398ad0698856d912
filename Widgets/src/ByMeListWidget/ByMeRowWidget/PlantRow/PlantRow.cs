using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.PlantRow
{
    /// <summary>
    /// Row of an item that can be removed from its list: its right button shows the delete icon.
    /// </summary>
    public class PlantRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "delete";
            Grid.SetColumnSpan(TestiLayout, 4);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (BindingContext is PlantRowModel model)
                Tapped(sender, new PlantRowIconTapped(RowButton.RightButton, model));
        }
    }
}
