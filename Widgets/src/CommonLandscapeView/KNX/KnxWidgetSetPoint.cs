/*
 * Numeric value tile for KNX types listed in TypeToIcon. It shows the current value with a unit,
 * plus a round button that opens a numeric keyboard. A value accepted on the keyboard is stored,
 * redisplayed and sent through SendCmd. Type 9001 values are converted to Fahrenheit on creation
 * when Celsius is not selected, and the type also fixes the unit, the allowed range and the icon.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using Comm.Log;
using Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.KNX {
	internal sealed class KnxWidgetSetPoint : KnxWidget {
		public KnxWidgetSetPoint(KnxWidgetData data) : base(data) {
			double num;
			// Conversion runs only for type 9001 when the value parses with invariant culture; the
			// converted number replaces Data.Value, so later display and sends use Fahrenheit.
			if (IsClimaDevice && !ByMeLibUtils.IsCelsiusDegreesSelected() && double.TryParse(data.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out num)) {
				var fahrValue = Utils.ToFahrenheit(num);
				Data.Value = fahrValue.ToString(CultureInfo.InvariantCulture);
			}

			SetValueBoundaries();
			SetLayout();
			Populate();
			SetState();
		}

		/// <summary>
		/// Unit suffix per KNX type; unlisted types get an empty string, so the value is shown
		/// followed by a lone space.
		/// </summary>
		private string MeasureUnit {
			get {
				var measureUnit = "";

				switch (Data.Type) {
					case "5001":
					case "9007":
						measureUnit = "%";
						break;
					case "7006":
						measureUnit = "min";
						break;
					case "9001":
						measureUnit = ByMeLibUtils.IsCelsiusDegreesSelected() ? "°C" : "°F";
						break;
					case "9002":
						measureUnit = "°K";
						break;
					case "9003":
						measureUnit = "K/h";
						break;
					case "9004":
						measureUnit = "lx";
						break;
					case "9005":
						measureUnit = "m/s";
						break;
					case "9006":
						measureUnit = "Pa";
						break;
					case "9008":
						measureUnit = "Ppm";
						break;
					case "9010":
						measureUnit = "s";
						break;
					case "9011":
						measureUnit = "ms";
						break;
					case "9020":
						measureUnit = "mV";
						break;
					case "9021":
						measureUnit = "mA";
						break;
					case "9024":
						measureUnit = "kW";
						break;
					case "9025":
						measureUnit = "l/h";
						break;
					case "14056":
						measureUnit = "W";
						break;
				}

				return measureUnit;
			}
		}

		private bool IsClimaDevice => Data.Type == "9001";

		/// <summary>
		/// Sets the default keyboard limits for the type; unlisted types fall back to
		/// -670760..670760, so _valBounds never stays at its zero default after construction.
		/// </summary>
		private void SetValueBoundaries() {
			switch (Data.Type) {
				case "5001": {
					_valBounds.RangeMin = 0d;
					_valBounds.RangeMax = 100d;
				}
					break;
				case "5010": {
					_valBounds.RangeMin = 0d;
					_valBounds.RangeMax = 255d;
				}
					break;
				case "6010": {
					_valBounds.RangeMin = -128d;
					_valBounds.RangeMax = 128d;
				}
					break;
				case "7001":
				case "7006": {
					_valBounds.RangeMin = 0;
					_valBounds.RangeMax = 65535;
				}
					break;
				case "8001": {
					_valBounds.RangeMin = -32768;
					_valBounds.RangeMax = 32767;
				}
					break;
				case "9001":
				case "9002":
				case "9003":
				case "9010":
				case "9011":
				case "9020":
				case "9021":
				case "9024":
				case "9025": {
					_valBounds.RangeMin = -670760;
					_valBounds.RangeMax = 670760;
				}
					break;
				case "9004":
				case "9005":
				case "9006":
				case "9007": {
					_valBounds.RangeMin = 0;
					_valBounds.RangeMax = 670760;
				}
					break;
				case "12001": {
					_valBounds.RangeMin = 0;
					_valBounds.RangeMax = 4294967295;
				}
					break;
				case "13001": {
					_valBounds.RangeMin = -2147483648;
					_valBounds.RangeMax = 2147483647;
				}
					break;
				case "14056": {
					_valBounds.RangeMin = -999999.9;
					_valBounds.RangeMax = 999999.9;
				}
					break;
				default: {
					_valBounds.RangeMin = -670760;
					_valBounds.RangeMax = 670760;
				}
					break;
			}
		}

		protected override void OnButtonTapped(object sender, EventArgsButtonClicked args) {
			// Type 9024, shown in kW, takes whole numbers; every other type allows two decimals.
			var decCiphers = MeasureUnit == "kW" ? 0 : 2;
			// The keyboard gets the value with a comma decimal separator, the unit, and the type's
			// bounds.
			var keyboard = new NumValueKeyboard(decCiphers > 0) {
				NewValueAccepted = UpdateValue,
				InitialValue = Data.Value.Replace('.', ','),
				Unit = MeasureUnit,
				MaxDecimalCiphers = decCiphers,
				RANGEMAX = _valBounds.RangeMax,
				RANGEMIN = _valBounds.RangeMin
			};

			double rangeMax;
			double rangeMin;
			// The range strings from the device are also handed to the keyboard, but only when
			// both parse with invariant culture; otherwise only the type bounds are set.
			if (double.TryParse(Data.RangeMax, NumberStyles.Float, CultureInfo.InvariantCulture, out rangeMax) && double.TryParse(Data.RangeMin, NumberStyles.Float, CultureInfo.InvariantCulture, out rangeMin)) {
				keyboard.RangeMax = rangeMax;
				keyboard.RangeMin = rangeMin;
			}

			Application.Current.MainPage.Navigation.TryPushAsync(keyboard);
		}

		protected override void Populate() {
			base.Populate();
			GetFormattedButtons();

			// Null when the type has no icon entry, in which case no button is added.
			if (_button != null) {
				Children.Add(_button, 1, 0);
			}

			// The value label sits in row 0 spanning both columns, sharing that row with the
			// button in column 1.
			var lblVal = new Label {
				Text = !string.IsNullOrEmpty(Data.Value) ? $"{Data.Value} {MeasureUnit}" : "",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Constants.UIMeasure.BigFontSize_Default,
				TextColor = Color.White
			};

			Children.Add(lblVal, 0, 0);
			SetColumnSpan(lblVal, 2);
		}

		protected override void GetFormattedButtons() {
			var type = Data.Type;
			if (TypeToIcon.ContainsKey(type)) {
				var iconName = TypeToIcon[type];
				if (iconName != null) {
					var wRequest = Constants.UIMeasure.DynamicCellWidth * 0.285;
					var hRequest = wRequest;
					// readOnly holds true when the tile is editable, so only then is the button
					// enabled and filled without a border.
					var readOnly = Data.Readonly != "true";
					var drawBorder = !readOnly;
					var isEnabled = readOnly;
					// Button width is 0.285 of a cell, square, with half its width as side margin.
					_button = new CircularButton {
						IconCategory = iconName,
						FullDimension = false,
						WidthRequest = wRequest,
						HeightRequest = hRequest,
						HorizontalOptions = LayoutOptions.EndAndExpand,
						VerticalOptions = LayoutOptions.EndAndExpand,
						Margin = new Thickness(wRequest * 0.5, 0),
						IsEnabled = isEnabled,
						IsActive = false,
						IconBackgroundColorFill = readOnly,
						DrawBorder = drawBorder,
						AutomationId = $"{type}Button"
					};
					_button.Tapped += OnButtonTapped;
				}
			}
		}

		protected override void SetState() {
			var isReadOnly = Data.Readonly == "true";

			// Relies on the child order from Populate: name label at 0, button at 1, value label
			// at 2. Without a button there are only two children, and nothing is updated, not even
			// the value text.
			if (Children.Count >= 3) {
				if (Children[1] is CircularButton button) {

					if (Children[2] is Label lblVal) {
						button.IconBackgroundColorFill = button.IsEnabled = !isReadOnly;
						button.DrawBorder =  !button.IconBackgroundColorFill;
						lblVal.Text = !string.IsNullOrEmpty(Data.Value) ? $"{Data.Value} {MeasureUnit}" : "";
					}
				}
			}
		}

		private void UpdateValue(object sender, EventArgs e) {
			var value = sender as string;
			if (value != null) {
				double res;
				// The new value arrives as the sender string and is parsed with the current
				// culture only as a check; it is then stored as typed, redisplayed and sent, where
				// SendCmd turns commas into dots.
				if (double.TryParse(value, out res)) {
					Data.Value = value;
					SetState();
					SendCmd();
				}
			}
		}

		public override void Dispose() {
			_button.Tapped -= OnButtonTapped;
		}

		private CircularButton _button;

		/// <summary>
		/// Also read by KnxWidget.GetKnxDeviceType: a type listed here and not in the command table
		/// becomes a set-point tile.
		/// </summary>
		public static readonly Dictionary<string, string> TypeToIcon = new Dictionary<string, string> {
			{"5001", "KNX_5001"},
			{"5010", "KNX_5010"},
			{"6010", "KNX_5010"},
			{"7001", "KNX_5010"},
			{"8001", "KNX_5010"},
			{"9001", "KNX_9001"},
			{"9002", "KNX_9001"},
			{"9003", "KNX_9001"},
			{"9004", "KNX_9004"},
			{"9005", "KNX_9005"},
			{"9006", "KNX_9006"},
			{"9010", "KNX_9010"},
			{"9007", "SFE_Clima_sensU"},
			{"9008", "SS_Sensor_AirQuality_OUT"},
			{"9011", "KNX_9010"},
			{"9020", "KNX_9020"},
			{"9021", "KNX_9020"},
			{"9024", "KNX_9020"},
			{"9025", "SS_Sensor_VolumeFlow_OUT"},
			{"14056", "KNX_9020"},
			{"7006", "KNX_9010"},
			{"12001", "KNX_5010"},
			{"13001","KNX_5010" }

		};
		private ValueBoundaries _valBounds;

		/// <summary>
		/// Default keyboard bounds for the current type, filled by SetValueBoundaries.
		/// </summary>
		private struct ValueBoundaries {
			public double RangeMax;
			public double RangeMin;
		}
	}
}
