using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.SettingRow
{
    /// <summary>
    /// Row of a setting: its right button opens the setting.
    /// </summary>
    public class SettingRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
