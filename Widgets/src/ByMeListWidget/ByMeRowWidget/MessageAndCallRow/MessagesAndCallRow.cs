using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.MessageAndCallRow
{
    /// <summary>
    /// Row of a message or missed call: RightButton plays it, SecondRightButton deletes it.
    /// </summary>
    public class MessagesAndCallRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_suono";
            SecondRightButton.IconCategory = "delete";
            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
