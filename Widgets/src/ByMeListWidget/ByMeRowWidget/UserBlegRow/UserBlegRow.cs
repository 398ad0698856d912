using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.UserBlegRow
{
    /// <summary>
    /// Row of a user of a Bluetooth device: its right button removes the user.
    /// </summary>
    public class UserBlegRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "delete";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
