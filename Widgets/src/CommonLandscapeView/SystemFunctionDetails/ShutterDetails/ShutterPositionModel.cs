using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
    /// <summary>
    /// Sizes of the shutter position page: the slider stroke, the text under it, the second grid
    /// column and the slider margin, all from the page size.
    /// </summary>
    public class ShutterPositionModel : BaseViewModel
    {
        private int _strokeSize;
        private int _widgetTextSize;
        private bool _isBlocked;
        private GridLength _secondColumnWidth = GridLength.Star;
        private Thickness _sliderMargin;

        public int StrokeSize { get => _strokeSize; set => SetProperty(ref _strokeSize, value); }
        public int WidgetTextSize { get => _widgetTextSize; set => SetProperty(ref _widgetTextSize, value); }

        /// <summary>True while the shutter may not be moved; the page lays a cover over the slider.</summary>
        public bool IsBlocked { get => _isBlocked; set => SetProperty(ref _isBlocked, value); }

        public GridLength SecondColumnWidth { get => _secondColumnWidth; set => SetProperty(ref _secondColumnWidth, value); }
        public Thickness SliderMargin { get => _sliderMargin; set => SetProperty(ref _sliderMargin, value); }

        /// <summary>
        /// Phones have no second column and a thicker stroke; elsewhere the second column is one
        /// cell wide and the slider keeps 3% of the height above and below.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            WidgetTextSize = (int)(height * 0.037);
            if (UIMeasure.DeviceType == ByMeLib.DeviceType.mobile)
            {
                StrokeSize = 5;
                SecondColumnWidth = new GridLength(0);
                SliderMargin = new Thickness(0);
            }
            else
            {
                StrokeSize = 2;
                SecondColumnWidth = new GridLength(UIMeasure.DynamicCellWidth);
                SliderMargin = new Thickness(0, height * 0.03);
            }
        }
    }
}
