using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.UserRow
{
    /// <summary>
    /// Row of a user of the plant: RightButton removes the user, SecondRightButton edits it.
    /// </summary>
    public class UserRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "delete";
            SecondRightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
