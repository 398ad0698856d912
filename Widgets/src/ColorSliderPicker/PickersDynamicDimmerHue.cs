using System;
using ByMeLib.Resx;
using Widgets.SimpleSlider;
using Xamarin.Forms;

namespace Widgets.ColorSliderPicker
{
    /// <summary>Both pickers of a dynamic (tunable white) dimmer, as they are after a change.</summary>
    public class EventArgsPickerDynamicDimmerHue : EventArgs
    {
        public ColorSliderPicker WhiteTemperaturePicker { get; }
        public ColorSliderPicker IntensityPicker { get; }

        public EventArgsPickerDynamicDimmerHue(ColorSliderPicker whiteTemperaturePicker, ColorSliderPicker intensityPicker)
        {
            WhiteTemperaturePicker = whiteTemperaturePicker;
            IntensityPicker = intensityPicker;
        }
    }

    /// <summary>
    /// The two pickers of a dynamic dimmer side by side, each with its title under it: the white
    /// temperature (warm to cold, 260 to 360: the page sets it with the light's white, 0 to 100,
    /// and sends its Value less 260 as a percentage) and the intensity (0 to 100), whose bar takes
    /// the white chosen. A change of either raises ValueChanging with both. The Grid...Column
    /// properties place them in the three columns (an empty one, white temperature, intensity);
    /// PickerWidth is each picker's width.
    /// </summary>
    public class PickersDynamicDimmerHue : ByMeContentView
    {
        public static readonly BindableProperty MarginTextProperty = Create(nameof(MarginText), typeof(int), 0);
        public static readonly BindableProperty FontSizeTextProperty = Create(nameof(FontSizeText), typeof(double), 14d);
        public static readonly BindableProperty ColorSliderTextProperty = Create(nameof(ColorSliderText), typeof(Color), Color.White);
        public static readonly BindableProperty StrokeWidthProperty = Create(nameof(StrokeWidth), typeof(double), 3d);
        public static readonly BindableProperty PickerWidthProperty = Create(nameof(PickerWidth), typeof(int), -1);
        public static readonly BindableProperty GridEmptyColumnProperty = Create(nameof(GridEmptyColumn), typeof(int), 0);
        public static readonly BindableProperty GridWhiteTemperaturePickerColumnProperty = Create(nameof(GridWhiteTemperaturePickerColumn), typeof(int), 1);
        public static readonly BindableProperty GridIntensityPickerColumnProperty = Create(nameof(GridIntensityPickerColumn), typeof(int), 2);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(PickersDynamicDimmerHue), value,
                propertyChanged: (b, o, n) => ((PickersDynamicDimmerHue)b).UpdateLayout());

        readonly Grid _grid;
        readonly StackLayout _whiteTemperatureColumn;
        readonly StackLayout _intensityColumn;
        readonly Label _whiteTemperatureTitle;
        readonly Label _intensityTitle;

        public event EventHandler<EventArgsPickerDynamicDimmerHue> ValueChanging;

        public PickersDynamicDimmerHue()
        {
            WhiteTemperature = new ColorSliderPicker { IsWhiteTemperaturePicker = true, MinColors = 260, MaxColors = 360, AutomationId = "WhiteTemperaturePicker", VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Center };
            Intensity = new ColorSliderPicker { IsIntensityPicker = true, AutomationId = "IntensityPicker", VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Center };
            WhiteTemperature.ValueChanging += OnPickerChanging;
            WhiteTemperature.ValueChanged += OnPickerChanging;
            Intensity.ValueChanging += OnPickerChanging;
            Intensity.ValueChanged += OnPickerChanging;
            _whiteTemperatureTitle = new Label { Text = AppResources.Temperature, HorizontalTextAlignment = TextAlignment.Center };
            _intensityTitle = new Label { Text = AppResources.Intensity, HorizontalTextAlignment = TextAlignment.Center };
            _whiteTemperatureColumn = new StackLayout { Children = { WhiteTemperature, _whiteTemperatureTitle } };
            _intensityColumn = new StackLayout { Children = { Intensity, _intensityTitle } };
            _grid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            _grid.Children.Add(_whiteTemperatureColumn);
            _grid.Children.Add(_intensityColumn);
            Content = _grid;
            UpdateLayout();
            UpdateSlideColors();
        }

        public ColorSliderPicker WhiteTemperature { get; }
        public ColorSliderPicker Intensity { get; }

        /// <summary>Space between each picker and its title.</summary>
        public int MarginText { get => (int)GetValue(MarginTextProperty); set => SetValue(MarginTextProperty, value); }
        public double FontSizeText { get => (double)GetValue(FontSizeTextProperty); set => SetValue(FontSizeTextProperty, value); }
        public Color ColorSliderText { get => (Color)GetValue(ColorSliderTextProperty); set => SetValue(ColorSliderTextProperty, value); }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        public int PickerWidth { get => (int)GetValue(PickerWidthProperty); set => SetValue(PickerWidthProperty, value); }
        public int GridEmptyColumn { get => (int)GetValue(GridEmptyColumnProperty); set => SetValue(GridEmptyColumnProperty, value); }
        public int GridWhiteTemperaturePickerColumn { get => (int)GetValue(GridWhiteTemperaturePickerColumnProperty); set => SetValue(GridWhiteTemperaturePickerColumnProperty, value); }
        public int GridIntensityPickerColumn { get => (int)GetValue(GridIntensityPickerColumnProperty); set => SetValue(GridIntensityPickerColumnProperty, value); }

        /// <summary>The intensity bar takes the white the temperature picker shows.</summary>
        public void UpdateSlideColors()
        {
            var white = WhiteTemperature.ColorAt(WhiteTemperature.Fraction);
            Intensity.UpdateColor(new[] { white.Red, white.Green, white.Blue });
            WhiteTemperature.InvalidateSurface();
        }

        void OnPickerChanging(object sender, SliderEventArgs e)
        {
            if (sender == WhiteTemperature)
                UpdateSlideColors();
            ValueChanging?.Invoke(this, new EventArgsPickerDynamicDimmerHue(WhiteTemperature, Intensity));
        }

        void UpdateLayout()
        {
            if (_grid == null)
                return;
            Grid.SetColumn(_whiteTemperatureColumn, GridWhiteTemperaturePickerColumn);
            Grid.SetColumn(_intensityColumn, GridIntensityPickerColumn);
            foreach (var picker in new[] { WhiteTemperature, Intensity })
            {
                picker.StrokeWidth = StrokeWidth;
                picker.WidthRequest = PickerWidth;
            }
            foreach (var title in new[] { _whiteTemperatureTitle, _intensityTitle })
            {
                title.FontSize = FontSizeText;
                title.TextColor = ColorSliderText;
                title.Margin = new Thickness(0, MarginText, 0, 0);
            }
        }

        public override void Dispose()
        {
            WhiteTemperature.ValueChanging -= OnPickerChanging;
            WhiteTemperature.ValueChanged -= OnPickerChanging;
            Intensity.ValueChanging -= OnPickerChanging;
            Intensity.ValueChanged -= OnPickerChanging;
            WhiteTemperature.Dispose();
            Intensity.Dispose();
        }
    }
}
