using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.BuzzerRow
{
    /// <summary>
    /// Row of a buzzer: its right button makes it sound.
    /// </summary>
    public class BuzzerRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_suono";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
