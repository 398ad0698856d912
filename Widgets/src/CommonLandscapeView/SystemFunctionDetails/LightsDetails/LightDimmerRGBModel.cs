/*
 * A view model that holds the sizes and colors for an RGB light dimmer detail view, with each
 * property raising change notification through SetProperty when its value changes. SetSize first
 * applies the base layout and then picks slider, margin, stroke and text values according to the
 * current device type, scaling them from the given width and height. Footer height, circle size
 * and picker visibility are then set the same way for every device. Both stroke colors start as
 * white from the constructor.
 */
using ByMeLib;
using ByMeLib.Helper;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    public class LightDimmerRGBModel : BaseViewModel
    {
        /// <summary>
        /// Side length of the fading circle, set by SetSize to 24% of the width for every device
        /// type.
        /// </summary>
        private int circleFadingShowSideSize;
        public int CircleFadingShowSideSize
        {
            get => circleFadingShowSideSize;
            set => SetProperty(ref circleFadingShowSideSize, value);
        }

        private int colorSliderPickerWidth;
        public int ColorSliderPickerWidth
        {
            get => colorSliderPickerWidth;
            set => SetProperty(ref colorSliderPickerWidth, value);
        }

        private int colorSliderPickerHeight;
        public int ColorSliderPickerHeight
        {
            get => colorSliderPickerHeight;
            set => SetProperty(ref colorSliderPickerHeight, value);
        }

        private bool pickerIsVisible;
        public bool PickerIsVisible
        {
            get => pickerIsVisible;
            set => SetProperty(ref pickerIsVisible, value);
        }

        private int strokeSize;
        public int StrokeSize
        {
            get => strokeSize;
            set => SetProperty(ref strokeSize, value);
        }

        private int widgetTextSize;
        public int WidgetTextSize
        {
            get => widgetTextSize;
            set => SetProperty(ref widgetTextSize, value);
        }

        private int marginBottomText;
        public int MarginBottomText
        {
            get => marginBottomText;
            set => SetProperty(ref marginBottomText, value);
        }

        /// <summary>
        /// Starts white from the constructor, and the default device case in SetSize leaves it as
        /// it was.
        /// </summary>
        private Color _sliderStrokeColor;
        public Color SliderStrokeColor
        {
            get => _sliderStrokeColor;
            set => SetProperty(ref _sliderStrokeColor, value);
        }

        private Color _sTrapStrokeColor;
        public Color STrapStrokeColor
        {
            get => _sTrapStrokeColor;
            set => SetProperty(ref _sTrapStrokeColor, value);
        }


        /// <summary>
        /// Hides the base SetSize rather than overriding it, so a call made through a BaseViewModel
        /// reference runs only the base version.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            // Runs before the switch, so the values assigned below replace any that the base
            // assigns to the same properties.
            base.SetSize(width, height);
            switch (Constants.UIMeasure.DeviceType)
            {
                // For example, with width 400 and height 800, the margin is 16, the picker is 320
                // high and 40 wide, and the stroke is 4.
                case DeviceType.mobile:
                    MarginGridDetails = (int)(width * 0.04);
                    ColorSliderPickerHeight = (int)(height * 0.4);
                    ColorSliderPickerWidth = (int)(width * 0.1);
                    StrokeSize = 4;
                    WidgetTextSize = (int)Constants.UIMeasure.SmallFontSize_Default;
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;

                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    // The three mts types share one layout. With width 1000 and height 600, both
                    // margins are 30, the picker is 390 high and 55 wide, and the stroke is 2 with
                    // plain white colors.
                    MarginGridDetails = (int)(width * 0.03);
                    MarginRightGridDetails = (int)(width * 0.03);
                    ColorSliderPickerHeight = (int)(height * 0.65);
                    ColorSliderPickerWidth = (int)(width * 0.055);
                    StrokeSize = 2;
                    WidgetTextSize = (int)Constants.UIMeasure.SmallFontSize_Default;
                    SliderStrokeColor = Color.White;
                    STrapStrokeColor = Color.White;
                    break;

                case DeviceType.tablet4_3:
                    MarginGridDetails = (int)(width * 0.086);
                    MarginRightGridDetails = (int)(width * 0.061);
                    ColorSliderPickerWidth = (int)(width * 0.053);
                    ColorSliderPickerHeight = (int)(height * 0.585);
                    StrokeSize = 5;
                    WidgetTextSize = (int)Constants.UIMeasure.SmallFontSize_Default;
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;

                case DeviceType.tablet16_9:
                    MarginGridDetails = (int)(width * 0.074);
                    MarginRightGridDetails = (int)(width * 0.055);
                    // Casting to int truncates the value, so a width of 1000 gives 42 here, not
                    // 42.5.
                    ColorSliderPickerWidth = (int)(width * 0.0425);
                    ColorSliderPickerHeight = (int)(height * 0.601);
                    StrokeSize = 5;
                    WidgetTextSize = (int)Constants.UIMeasure.SmallFontSize_Default;
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;

                // This case sets no margins or colors, so those keep their earlier values, which
                // is white for colors on a fresh instance.
                default:
                    ColorSliderPickerWidth = (int)(width * 0.05);
                    ColorSliderPickerHeight = (int)(height * 0.6);
                    StrokeSize = 5;
                    WidgetTextSize = (int)Constants.UIMeasure.SmallFontSize_Default;
                    break;
            }

            // These two lines run after the switch, so they apply to every device type.
            FooterHeight = (int)(height * 0.1);
            CircleFadingShowSideSize = (int)(width * 0.24);

            // Set only after all the sizes above, so the picker is shown with its dimensions
            // already in place.
            PickerIsVisible = true;
        }

        public LightDimmerRGBModel()
        {
            // Assigns the backing fields directly, bypassing SetProperty, so these starting values
            // raise no change notification.
            _sliderStrokeColor = Color.White;
            _sTrapStrokeColor = Color.White;
        }
    }
}
