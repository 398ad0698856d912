using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ZoneRow
{
    /// <summary>
    /// Row of one alarm zone in a list of zones: its texts only, no buttons.
    /// </summary>
    public class ZoneRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            Grid.SetColumnSpan(TestiLayout, 5);
        }
    }
}
