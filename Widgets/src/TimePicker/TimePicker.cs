using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using ByMeLib.Enum;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Xamarin.Forms;

namespace Widgets.TimePicker
{
    /// <summary>
    /// Picker of a time or duration: a value between a "less" and a "more" button, its unit beside
    /// it and a description under it. Each press moves Value by IncreaseValue (added as decimals, so
    /// Value stays on the step's digits: 22.2 + 0.1 is 22.3), or to the next of AvailableValues,
    /// within LowerBound..UpperBound, then raises OnDownPressedEvent or
    /// OnUpPressedEvent; a step down that lands on LowerBound also raises OnLowerBoundReachedEvent.
    /// Setting Value from code raises none of them. Format says how Value is shown (minutes as
    /// "hh:mm", "1h 5 min", hours...).
    /// </summary>
    public class TimePicker : ByMeContentView
    {
        public static readonly BindableProperty ValueProperty = Create(nameof(Value), typeof(double), 0d);
        public static readonly BindableProperty LowerBoundProperty = Create(nameof(LowerBound), typeof(double), 0d);
        public static readonly BindableProperty UpperBoundProperty = Create(nameof(UpperBound), typeof(double), double.MaxValue);
        public static readonly BindableProperty IncreaseValueProperty = Create(nameof(IncreaseValue), typeof(double), 1d);
        public static readonly BindableProperty FormatProperty = Create(nameof(Format), typeof(ValueFormat), ValueFormat.Default);
        public static readonly BindableProperty MinutesToHoursProperty = Create(nameof(MinutesToHours), typeof(bool), false);
        public static readonly BindableProperty UnitMeasureProperty = Create(nameof(UnitMeasure), typeof(string), null);
        public static readonly BindableProperty DescriptionProperty = Create(nameof(Description), typeof(string), null);
        public static readonly BindableProperty ShowDescriptionProperty = Create(nameof(ShowDescription), typeof(bool), true);
        public static readonly BindableProperty TimeFontSizeProperty = Create(nameof(TimeFontSize), typeof(double), -1d);
        public static readonly BindableProperty ButtonsSizeProperty = Create(nameof(ButtonsSize), typeof(float), -1f);
        public static readonly BindableProperty ButtonsStateProperty = Create(nameof(ButtonsState), typeof(IconWidgetState), IconWidgetState.NotActive);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(TimePicker), value,
                propertyChanged: (b, o, n) => ((TimePicker)b).Update());

        readonly CircularButton _downButton;
        readonly CircularButton _upButton;
        readonly Label _unitLabel;
        readonly Label _descriptionLabel;
        string _boundMessage;

        public event EventHandler OnDownPressedEvent;
        public event EventHandler OnUpPressedEvent;
        public event EventHandler OnLowerBoundReachedEvent;

        public TimePicker()
        {
            _downButton = new CircularButton { IconCategory = "SS_value_less", AutomationId = "TimePickerDown" };
            _upButton = new CircularButton { IconCategory = "SS_value_more", AutomationId = "TimePickerUp" };
            _downButton.Clicked += (s, e) => StepDown();
            _upButton.Clicked += (s, e) => StepUp();
            TitleLabel = new Label { Style = UIHelper.TitleStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
            _unitLabel = new Label { Style = UIHelper.TitleStyle, VerticalTextAlignment = TextAlignment.Center };
            _descriptionLabel = new Label { Style = UIHelper.TextStyle, HorizontalTextAlignment = TextAlignment.Center };

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            grid.Children.Add(_downButton, 0, 0);
            grid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children = { TitleLabel, _unitLabel }
            }, 1, 0);
            grid.Children.Add(_upButton, 2, 0);
            grid.Children.Add(_descriptionLabel, 0, 3, 1, 2);
            Content = grid;
            Update();
        }

        /// <summary>The label showing the value.</summary>
        public Label TitleLabel { get; }

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double LowerBound { get => (double)GetValue(LowerBoundProperty); set => SetValue(LowerBoundProperty, value); }
        public double UpperBound { get => (double)GetValue(UpperBoundProperty); set => SetValue(UpperBoundProperty, value); }
        public double IncreaseValue { get => (double)GetValue(IncreaseValueProperty); set => SetValue(IncreaseValueProperty, value); }
        public ValueFormat Format { get => (ValueFormat)GetValue(FormatProperty); set => SetValue(FormatProperty, value); }
        /// <summary>With HourFormat: Value is in minutes and is shown in hours.</summary>
        public bool MinutesToHours { get => (bool)GetValue(MinutesToHoursProperty); set => SetValue(MinutesToHoursProperty, value); }
        public string UnitMeasure { get => (string)GetValue(UnitMeasureProperty); set => SetValue(UnitMeasureProperty, value); }
        public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
        public bool ShowDescription { get => (bool)GetValue(ShowDescriptionProperty); set => SetValue(ShowDescriptionProperty, value); }
        public double TimeFontSize { get => (double)GetValue(TimeFontSizeProperty); set => SetValue(TimeFontSizeProperty, value); }
        public float ButtonsSize { get => (float)GetValue(ButtonsSizeProperty); set => SetValue(ButtonsSizeProperty, value); }
        public IconWidgetState ButtonsState { get => (IconWidgetState)GetValue(ButtonsStateProperty); set => SetValue(ButtonsStateProperty, value); }
        /// <summary>When set, the only values the buttons step through.</summary>
        public List<double> AvailableValues { get; set; }

        public bool IsLowerBoundReached => Value <= StepFloor;

        /// <summary>Lowest value a step goes to.</summary>
        protected virtual double StepFloor => LowerBound;

        /// <summary>The less and more buttons.</summary>
        protected CircularButton[] Arrows => new[] { _downButton, _upButton };

        /// <summary>Shows message in place of the value until the value changes.</summary>
        public void ShowBoundMessage(string message)
        {
            _boundMessage = message;
            Update();
        }

        public void StepUp()
        {
            var next = AvailableValues != null
                ? AvailableValues.Where(v => v > Value && v <= UpperBound).DefaultIfEmpty(Value).Min()
                : Math.Min((double)((decimal)Value + (decimal)IncreaseValue), UpperBound);
            if (next > Value)
                Value = next;
            OnUpPressedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void StepDown()
        {
            var next = AvailableValues != null
                ? AvailableValues.Where(v => v < Value && v >= StepFloor).DefaultIfEmpty(Value).Max()
                : Math.Max((double)((decimal)Value - (decimal)IncreaseValue), StepFloor);
            if (next < Value)
                Value = next;
            OnDownPressedEvent?.Invoke(this, EventArgs.Empty);
            if (IsLowerBoundReached)
                OnLowerBoundReachedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Value as Format shows it.</summary>
        public static string FormatValue(double value, ValueFormat format, bool minutesToHours)
        {
            switch (format)
            {
                case ValueFormat.HMin:
                case ValueFormat.HMinStr:
                case ValueFormat.ExactTimeHHmm:
                case ValueFormat.DurationHHmm:
                case ValueFormat.DAY_TO_MIN:
                case ValueFormat.FULL:
                    return StringUtils.ToHMins((int)value, format);
                case ValueFormat.HH_MM_SS:
                    return TimeSpan.FromSeconds(value).ToString(@"hh\:mm\:ss");
                case ValueFormat.HourFormat:
                    return (minutesToHours ? value / 60 : value).ToString("0.#");
                default:
                    return value.ToString("0.##");
            }
        }

        void Update()
        {
            if (TitleLabel == null)
                return;
            if (_boundMessage != null && _lastShownValue != Value)
                _boundMessage = null;
            _lastShownValue = Value;
            TitleLabel.Text = _boundMessage ?? FormatValue(Value, Format, MinutesToHours);
            _unitLabel.Text = UnitMeasure;
            _unitLabel.IsVisible = _boundMessage == null && !string.IsNullOrEmpty(UnitMeasure);
            _descriptionLabel.Text = Description;
            _descriptionLabel.IsVisible = ShowDescription && !string.IsNullOrEmpty(Description);
            if (TimeFontSize > 0)
                TitleLabel.FontSize = _unitLabel.FontSize = TimeFontSize;
            UpdateButtons();
            _downButton.IsEnabled = IsEnabled && Value > StepFloor;
            _upButton.IsEnabled = IsEnabled && Value < UpperBound;
        }

        /// <summary>Size and look of the buttons from ButtonsSize and ButtonsState.</summary>
        protected virtual void UpdateButtons()
        {
            foreach (var button in Arrows)
            {
                if (ButtonsSize > 0)
                    button.WidthRequest = button.HeightRequest = ButtonsSize;
                button.IsActive = ButtonsState == IconWidgetState.Active;
                button.DrawBorder = ButtonsState == IconWidgetState.NotActive;
                button.IconBackgroundColorFill = ButtonsState != IconWidgetState.NotActive;
            }
        }

        double _lastShownValue = double.NaN;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsEnabledProperty.PropertyName)
                Update();
        }
    }
}
