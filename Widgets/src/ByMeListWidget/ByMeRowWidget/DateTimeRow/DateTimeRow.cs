using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.DateTimeRow
{
    /// <summary>
    /// Row of a date or time setting: the value at the right end (RightRowValue) and an edit button.
    /// </summary>
    public class DateTimeRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
