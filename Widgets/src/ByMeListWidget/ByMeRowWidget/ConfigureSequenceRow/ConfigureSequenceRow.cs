using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ConfigureSequenceRow
{
    /// <summary>
    /// Row that opens the configuration of a camera sequence: its right button opens it.
    /// </summary>
    public class ConfigureSequenceRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
