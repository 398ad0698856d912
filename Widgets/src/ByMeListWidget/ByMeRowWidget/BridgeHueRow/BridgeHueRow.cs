using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.BridgeHueRow
{
    /// <summary>
    /// Row of a Philips Hue bridge: its right button connects to the bridge.
    /// </summary>
    public class BridgeHueRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_raggiungi";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
