using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AcceptRow
{
    /// <summary>
    /// Row asking for a confirmation: its right button accepts.
    /// </summary>
    public class AcceptRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_accept";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
