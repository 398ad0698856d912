using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.UserInfoRow
{
    /// <summary>
    /// Row showing information about the current user: its texts only, no buttons.
    /// </summary>
    public class UserInfoRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            Grid.SetColumnSpan(TestiLayout, 5);
        }
    }
}
