/*
 * Holds the sizes a shutter slat-position view binds to, each one stored through the base
 * SetProperty. SetSize fills them in from the available width and height, choosing proportions by
 * the current device type. On mts and mobile devices, it sizes the slat from an optional column
 * size. The base SetSize(width, height) runs first, and StrokeSize, FooterHeight and IsBlocked are
 * set last for every device.
 */
using ByMeLib;
using static ByMeLib.Constants;
using SkiaSharp;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
	public class SlatPositionModel : BaseViewModel
	{
		int _strokeSize;
		public int StrokeSize
		{
			get => _strokeSize;
			set
			{
				SetProperty(ref _strokeSize, value);
			}
		}
		int _widgetTextSize;
		public int WidgetTextSize
		{
			get => _widgetTextSize;
			set
			{
				SetProperty(ref _widgetTextSize, value);
			}
		}

		int _sliderWidth;
		public int SliderWidth
		{
			get => _sliderWidth;
			set
			{
				SetProperty(ref _sliderWidth, value);
			}
		}

		int _sliderHeight;
		public int SliderHeight
		{
			get => _sliderHeight;
			set
			{
				SetProperty(ref _sliderHeight, value);
			}
		}
		int _slatWidth;
		public int SlatWidth
		{
			get => _slatWidth;
			set
			{
				SetProperty(ref _slatWidth, value);
			}
		}
		int _slatHeight;
		public int SlatHeight
		{
			get => _slatHeight;
			set
			{
				SetProperty(ref _slatHeight, value);
			}
		}

		bool _isBlocked;


		public bool IsBlocked
		{
			get => _isBlocked;
			set
			{
				SetProperty(ref _isBlocked, value);
			}
		}

		/// <summary>
		/// A widthColumn or heightColumn of -1 means no column size was given, and the slat then
		/// falls back to half the height and 48% of the width. Only the mts and mobile cases read
		/// the column values; the tablet cases ignore them. A device type that matches no case
		/// changes only the values set after the switch.
		/// </summary>
		public void SetSize(double width, double height, double widthColumn, double heightColumn)
		{
			SetSize(width, height);
			switch (UIMeasure.DeviceType)
			{
				case DeviceType.mts4:
				case DeviceType.mts7:
				case DeviceType.mts10:
					MarginGridDetails = (int)(width * 0.03);
					MarginRightGridDetails = (int)(width * 0.03);
					SliderHeight = (int)(height * 0.65);
					SliderWidth = (int)(width * 0.055);
					StrokeSize = 2;
					WidgetTextSize = (int)(height * 0.037);
					if (widthColumn != -1 && heightColumn != -1)
					{
						// The slat is a square at 86% of the smaller column side; for example, a
						// 200 by 300 column gives 200 - 0.14 * 200 = 172 for both sides.
						if (widthColumn < heightColumn)
						{
							SlatHeight = (int)(widthColumn - 0.14 * widthColumn);
							SlatWidth = (int)(widthColumn - 0.14 * widthColumn);

						}
						else
						{
							SlatHeight = (int)(heightColumn - 0.14 * heightColumn);
							SlatWidth = (int)(heightColumn - 0.14 * heightColumn);
						}
					}
					else
					{
						SlatHeight = (int)(height *0.5);
						SlatWidth = (int)(width *0.48);
					}
					break;
				// Mobile sets no StrokeSize here, so its stroke comes only from the assignment
				// after the switch.
				case DeviceType.mobile:
					MarginGridDetails = (int)(width * 0.08);
					MarginRightGridDetails = (int)(width * 0.03);
					SliderHeight = (int)(height * 0.52);
					SliderWidth = (int)(width * 0.12);
					WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
					if (widthColumn != -1 && heightColumn != -1)
					{
						if (widthColumn < heightColumn)
						{
							SlatHeight = (int)(widthColumn - 0.14 * widthColumn);
							SlatWidth = (int)(widthColumn - 0.14 * widthColumn);

						}
						else
						{
							SlatHeight = (int)(heightColumn - 0.14 * heightColumn);
							SlatWidth = (int)(heightColumn - 0.14 * heightColumn);
						}
					}
					else
					{
						SlatHeight = (int)(height * 0.5);
						SlatWidth = (int)(width * 0.48);
					}
					break;
				case DeviceType.tablet4_3:
					MarginGridDetails = (int)(width * 0.086);
					MarginRightGridDetails = (int)(width * 0.061);
					SlatHeight = (int)(height * 0.337);
					SlatWidth = (int)(width * 0.239);
					SliderWidth = (int)(width * .053);
					SliderHeight = (int)(height * 0.585);
					StrokeSize = 5;
					WidgetTextSize = (int)(height * 0.037);
					break;
				case DeviceType.tablet16_9:
					MarginGridDetails = (int)(width * 0.074);
					MarginRightGridDetails = (int)(width * 0.055);
					SlatHeight = (int)(height * 0.326);
					SlatWidth = (int)(width * 0.192);
					SliderWidth = (int)(width * .0425);
					SliderHeight = (int)(height * 0.601);
					StrokeSize = 5;
					WidgetTextSize = (int)(height * 0.037);
					break;
			}
			// This replaces any StrokeSize chosen in the switch, so every device ends with a
			// stroke of 5.
			StrokeSize = 5;
			FooterHeight = (int)(height * 0.1);
			IsBlocked = false;
		}
	}
}
