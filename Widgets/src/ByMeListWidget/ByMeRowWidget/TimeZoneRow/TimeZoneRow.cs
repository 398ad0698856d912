using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.TimeZoneRow
{
    /// <summary>
    /// Row of the time zone setting: the zone at the right end (RightRowValue) and an edit button.
    /// </summary>
    public class TimeZoneRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
