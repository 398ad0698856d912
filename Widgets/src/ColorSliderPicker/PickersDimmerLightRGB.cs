using System;
using Widgets.SimpleSlider;
using Xamarin.Forms;
using Picker = Widgets.ColorSliderPicker.ColorSliderPicker;

namespace Widgets
{
    /// <summary>Both pickers of an RGB dimmer, as they are after a change.</summary>
    public class EventArgsPickerDimmerLightRGB : EventArgs
    {
        public Picker ColorPicker { get; }
        public Picker IntensityPicker { get; }

        public EventArgsPickerDimmerLightRGB(Picker colorPicker, Picker intensityPicker)
        {
            ColorPicker = colorPicker;
            IntensityPicker = intensityPicker;
        }
    }

    /// <summary>
    /// The two pickers of an RGB dimmer side by side: the hue and the intensity, whose bar takes
    /// the hue chosen. A change of either raises ValueChanging with both.
    /// </summary>
    public class PickersDimmerLightRGB : ByMeContentView
    {
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(PickersDimmerLightRGB), 3d,
            propertyChanged: (b, o, n) => ((PickersDimmerLightRGB)b).ColorPicker.StrokeWidth = ((PickersDimmerLightRGB)b).IntensityPicker.StrokeWidth = (double)n);

        public event EventHandler<EventArgsPickerDimmerLightRGB> ValueChanging;

        public PickersDimmerLightRGB()
        {
            ColorPicker = new Picker { IsColorPicker = true, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            IntensityPicker = new Picker { IsIntensityPicker = true, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            ColorPicker.ValueChanging += OnPickerChanging;
            IntensityPicker.ValueChanging += OnPickerChanging;
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { ColorPicker, IntensityPicker } };
            UpdateIntensityColor();
        }

        public Picker ColorPicker { get; }
        public Picker IntensityPicker { get; }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }

        void UpdateIntensityColor()
        {
            var color = ColorPicker.ColorAt(ColorPicker.Fraction);
            IntensityPicker.UpdateColor(new[] { color.Red, color.Green, color.Blue });
        }

        void OnPickerChanging(object sender, SliderEventArgs e)
        {
            if (sender == ColorPicker)
                UpdateIntensityColor();
            ValueChanging?.Invoke(this, new EventArgsPickerDimmerLightRGB(ColorPicker, IntensityPicker));
        }

        public override void Dispose()
        {
            ColorPicker.ValueChanging -= OnPickerChanging;
            IntensityPicker.ValueChanging -= OnPickerChanging;
        }
    }
}
