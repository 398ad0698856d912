using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.CameraSettingRow
{
    /// <summary>
    /// Row of a camera setting: its right button opens the camera's image settings.
    /// </summary>
    public class CameraSettingRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_immagine";
            Grid.SetColumnSpan(TestiLayout, 4);
        }
    }
}
