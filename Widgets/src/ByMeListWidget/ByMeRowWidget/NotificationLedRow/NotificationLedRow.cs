using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.NotificationLedRow
{
    /// <summary>
    /// Row of one event that can light the notification LED: its right button is a switch, shown
    /// active while the event is on. A tap turns the model's state over before the list hears of it.
    /// </summary>
    public class NotificationLedRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_led";
            RightButton.SetBinding(CircularButton.IsActiveProperty, nameof(RowModel.IsRightButtonActive));
            Grid.SetColumnSpan(TestiLayout, 4);
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (BindingContext is NotificationLedRowModel model)
            {
                model.IsRightButtonActive = !model.IsRightButtonActive;
                Tapped(sender, new NotificationLedRowIconTapped(RowButton.RightButton, model.NotificationEvent, model.IsRightButtonActive));
            }
        }
    }
}
