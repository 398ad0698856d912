/*
 * Sizes the view model of a dimmer detail panel. SetSize first runs the base sizing, then uses
 * UIMeasure.DeviceType to pick margins, the color slider picker's size, stroke width and text size
 * as fractions of the given width and height. It then sets the footer height and shows the picker.
 * Every property stores its value through SetProperty.
 */
using ByMeLib;
using static ByMeLib.Constants;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    public class DynamicDimmerModel:BaseViewModel
    {
        int colorSliderPickerWidth;
        public int ColorSliderPickerWidth { get => colorSliderPickerWidth; set => SetProperty(ref colorSliderPickerWidth, value); }

        int colorSliderPickerHeight;
        public int ColorSliderPickerHeight { get => colorSliderPickerHeight; set => SetProperty(ref colorSliderPickerHeight, value); }

        bool pickerIsVisible;
        public bool PickerIsVisible { get => pickerIsVisible; set => SetProperty(ref pickerIsVisible, value); }

        int strokeSize;
        public int StrokeSize { get => strokeSize; set => SetProperty(ref strokeSize, value); }

        int widgetTextSize;
        public int WidgetTextSize { get => widgetTextSize; set => SetProperty(ref widgetTextSize, value); }

        int marginBottomText;
        public int MarginBottomText { get => marginBottomText; set => SetProperty(ref marginBottomText, value); }

        /// <summary>
        /// Each size is a fraction of the input truncated to int; for example, on mobile with width
        /// 400 and height 800 this gives a grid margin of 16, a picker height of 320 and a picker
        /// width of 40.
        /// </summary>
        public void SetSize(double width, double height)
        {
            // The base sizing runs before the switch, so the values assigned below win over any
            // the base sets on the same properties.
            base.SetSize(width, height);

            switch (UIMeasure.DeviceType)
            {
                // The mobile case never sets MarginRightGridDetails, so it keeps whatever value it
                // had before.
                case DeviceType.mobile:
                    MarginGridDetails = (int)(width * 0.04);
                    ColorSliderPickerHeight = (int)(height * 0.4);
                    ColorSliderPickerWidth = (int)(width * 0.1);
                    StrokeSize = 4;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    break;
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    MarginGridDetails = (int)(width * 0.03);
                    MarginRightGridDetails = (int)(width * 0.03);
                    ColorSliderPickerHeight = (int)(height * 0.65);
                    ColorSliderPickerWidth = (int)(width * 0.055);
                    StrokeSize = 2;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    break;
                case DeviceType.tablet4_3:
                    MarginGridDetails = (int)(width * 0.086);
                    MarginRightGridDetails = (int)(width * 0.061);
                    ColorSliderPickerWidth = (int)(width * 0.053);
                    ColorSliderPickerHeight = (int)(height * 0.585);
                    StrokeSize = 5;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    break;
                case DeviceType.tablet16_9:
                    MarginGridDetails = (int)(width * 0.074);
                    MarginRightGridDetails = (int)(width * 0.055);
                    ColorSliderPickerWidth = (int)(width * 0.0425);
                    ColorSliderPickerHeight = (int)(height * 0.601);
                    StrokeSize = 5;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    break;
                // Any other device type leaves both grid margins unchanged and gets only the
                // picker, stroke and text values.
                default:
                    ColorSliderPickerWidth = (int)(width * 0.05);
                    ColorSliderPickerHeight = (int)(height * 0.6);
                    StrokeSize = 5;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    break;
            }
            // The footer takes 10% of the height on every device type; for example, a height of
            // 800 gives 80.
            FooterHeight = (int)(height * 0.1);
            // The picker is made visible only after all its sizes have been assigned.
            PickerIsVisible = true;

        }
    }
}
