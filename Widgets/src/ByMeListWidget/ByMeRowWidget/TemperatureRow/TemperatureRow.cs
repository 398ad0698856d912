using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.TemperatureRow
{
    /// <summary>
    /// Row of a temperature reading: the value at the right end (RightRowValue), no buttons.
    /// </summary>
    public class TemperatureRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            Grid.SetColumnSpan(TestiLayout, 3);
        }
    }
}
