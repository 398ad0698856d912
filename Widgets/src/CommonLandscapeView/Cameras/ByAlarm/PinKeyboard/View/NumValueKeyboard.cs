using System;
using System.Globalization;
using ByMeLib;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View
{
    /// <summary>
    /// Keypad page for a numeric value (a bus device set point): digits, the decimal comma when
    /// decimals are allowed, the sign when negative values are, C to delete. OK hands the typed
    /// text (comma decimals) to NewValueAccepted as its sender and closes; a value that is no
    /// number or lies outside the range is refused and the range is shown.
    /// </summary>
    public class NumValueKeyboard : ByMeContentPage
    {
        private const string Comma = ",";
        private const string Minus = "-";
        private const string Cancel = "C";
        private const string Ok = "OK";

        private readonly bool _allowDecimals;
        private readonly Label _displayLabel;
        private readonly Label _errorLabel;
        private readonly CloseButton _closeButton;
        private string _text;
        private bool _isInitialValueShown;
        private bool _isClosed;

        /// <summary>
        /// Raised on OK with a valid value; the sender is the value as typed.
        /// </summary>
        public EventHandler NewValueAccepted { get; set; }

        /// <summary>
        /// Limits of the value's type.
        /// </summary>
        public double RANGEMAX { get; set; } = double.MaxValue;
        public double RANGEMIN { get; set; } = double.MinValue;

        /// <summary>
        /// Limits the device itself declares; when set they take the place of the type's ones.
        /// </summary>
        public double? RangeMax { get; set; }
        public double? RangeMin { get; set; }

        public int MaxDecimalCiphers { get; set; }

        private string _unit;

        public string Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Shown when the page opens; the first key typed replaces it.
        /// </summary>
        public string InitialValue
        {
            get => _text;
            set
            {
                _text = value ?? "";
                _isInitialValueShown = true;
                UpdateDisplay();
            }
        }

        public string Text => _text;

        private double Max => RangeMax ?? RANGEMAX;
        private double Min => RangeMin ?? RANGEMIN;

        public NumValueKeyboard(bool allowDecimals)
        {
            _allowDecimals = allowDecimals;
            _text = "";
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;

            _displayLabel = new Label
            {
                TextColor = Color.White,
                FontSize = UIMeasure.BigFontSize_Default,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            _errorLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = UIMeasure.MediumFontSize_Default,
                HorizontalTextAlignment = TextAlignment.Center
            };

            var keys = new Grid { RowSpacing = 10, ColumnSpacing = 10, HorizontalOptions = LayoutOptions.Center };
            string[] labels = { "1", "2", "3", "4", "5", "6", "7", "8", "9", _allowDecimals ? Comma : Minus, "0", Cancel };
            for (var i = 0; i < labels.Length; i++)
                AddKey(keys, labels[i], i / 3, i % 3);
            // With decimals the comma takes the sign's place; the sign then sits beside OK.
            if (_allowDecimals)
                AddKey(keys, Minus, 4, 0);
            AddKey(keys, Ok, 4, 2);

            _closeButton = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            _closeButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
            _closeButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
            _closeButton.Clicked += CloseButton_Clicked;

            var layout = new AbsoluteLayout();
            var column = new StackLayout { Spacing = 10, Children = { _displayLabel, _errorLabel, keys } };
            layout.Children.Add(column, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);
            // Proportional position 0,1 is the bottom-left corner.
            layout.Children.Add(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);
            Content = layout;
        }

        private void AddKey(Grid keys, string text, int row, int column)
        {
            var key = new NumberButton { Text = text, WidthRequest = 60, HeightRequest = 60 };
            key.Tapped += (s, e) => Press(e.PressedButton);
            keys.Children.Add(key, column, row);
        }

        /// <summary>
        /// One key of the keypad. A digit past the allowed decimals, a second comma, a comma with
        /// decimals not allowed, or a sign with no negative value allowed is ignored.
        /// </summary>
        public void Press(string key)
        {
            _errorLabel.Text = string.Empty;
            _displayLabel.TextColor = Color.White;

            if (key == Ok)
            {
                Accept();
                return;
            }

            if (_isInitialValueShown && key != Minus)
                _text = "";
            _isInitialValueShown = false;

            switch (key)
            {
                case Cancel:
                    if (_text.Length > 0)
                        _text = _text.Substring(0, _text.Length - 1);
                    break;
                case Minus:
                    if (Min < 0)
                        _text = _text.StartsWith(Minus) ? _text.Substring(1) : Minus + _text;
                    break;
                case Comma:
                    if (_allowDecimals && MaxDecimalCiphers > 0 && !_text.Contains(Comma))
                        _text = (_text.Length == 0 || _text == Minus ? _text + "0" : _text) + Comma;
                    break;
                default:
                    var commaIndex = _text.IndexOf(Comma, StringComparison.Ordinal);
                    if (commaIndex < 0 || _text.Length - commaIndex - 1 < MaxDecimalCiphers)
                        _text += key;
                    break;
            }

            UpdateDisplay();
        }

        /// <summary>
        /// Hands a valid value on and closes the page; an invalid one shows the range instead.
        /// </summary>
        public bool Accept()
        {
            var isNumber = double.TryParse(_text.Replace(Comma, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
            if (!isNumber || value < Min || value > Max)
            {
                _displayLabel.TextColor = Color.Red;
                _errorLabel.Text = $"{Min.ToString(CultureInfo.CurrentCulture)} ÷ {Max.ToString(CultureInfo.CurrentCulture)} {Unit}";
                return false;
            }

            NewValueAccepted?.Invoke(_text, EventArgs.Empty);
            Close();
            return true;
        }

        private void UpdateDisplay()
        {
            _displayLabel.Text = string.IsNullOrEmpty(Unit) ? _text : $"{_text} {Unit}";
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e) => Close();

        protected override bool OnBackButtonPressed()
        {
            Close();
            return true;
        }

        private void Close()
        {
            if (_isClosed)
                return;

            _isClosed = true;
            _closeButton.Clicked -= CloseButton_Clicked;
            Navigation.PopAsync();
        }
    }
}
