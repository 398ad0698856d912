using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ZoneSettingRow
{
    /// <summary>
    /// Row of one alarm zone: RightButton includes or excludes the zone (shown active while it is
    /// excluded), SecondRightButton opens the cameras associated with it.
    /// </summary>
    public class ZoneSettingRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_reset";
            RightButton.SetBinding(CircularButton.IsActiveProperty, nameof(ZoneSettingRowModel.IsExcluded));
            SecondRightButton.IconCategory = "SS_list_immagine";
            Grid.SetColumnSpan(TestiLayout, 3);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e) => TappedZone(sender, RowButton.RightButton);

        protected override void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e) => TappedZone(sender, RowButton.SecondRightButton);

        void TappedZone(object sender, RowButton button)
        {
            if (BindingContext is ZoneSettingRowModel model)
                Tapped(sender, new ZoneSettingRowIconTapped(button, model.ZoneIdsf));
        }
    }
}
