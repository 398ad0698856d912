/*
 * Holds font sizes for a view model, derived as fixed fractions of the available height whenever
 * SetSize runs after the base sizing.
 */
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Models
{
    public class EditAssociatedDeviceModel : BaseViewModel
    {
        private int textSize;
        private int buttomTextSize;

        public EditAssociatedDeviceModel()
        {
          
        }

        public int TextSize { get => textSize; set => SetProperty(ref textSize, value); }
        public int ButtonTextSize { get => buttomTextSize; set => SetProperty(ref buttomTextSize, value); }

        public void SetSize(double Width, double Height)
        {
            // Base sizing runs first, then each value is truncated; e.g. Height 600 gives
            // TitleSize 30, TextSize 10, ButtonTextSize 18.
            base.SetSize(Width, Height);
            TitleSize = (int)(0.05 * Height);
            TextSize = (int)(0.017 * Height);
            ButtonTextSize = (int)(0.03 * Height);
            EntryCellWidth = (int)(0.2 * Width);
        }
    }
}
