using System;
using System.Linq;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.SimpleSlider
{
    /// <summary>
    /// Horizontal slider (temperature, fan speed, video brightness and contrast): an optional icon
    /// at the left, a track filled from the left up to the knob with FillColors, and the shown
    /// value over the knob when IsValueShowed. In automatic fan mode (IsAutomatic, Is4VAuto) the
    /// fill is grey.
    /// </summary>
    public class HorizontalSliderWidget : SliderWidgetBase
    {
        public static readonly BindableProperty IsValueShowedProperty = Create(nameof(IsValueShowed), false);
        public static readonly BindableProperty IsWithoutKnobProperty = Create(nameof(IsWithoutKnob), false);
        public static readonly BindableProperty IsAutomaticProperty = Create(nameof(IsAutomatic), false);
        public static readonly BindableProperty Is3VProperty = Create(nameof(Is3V), false);
        public static readonly BindableProperty Is4VProperty = Create(nameof(Is4V), false);
        public static readonly BindableProperty Is4VAutoProperty = Create(nameof(Is4VAuto), false);

        static BindableProperty Create(string name, bool value) =>
            BindableProperty.Create(name, typeof(bool), typeof(HorizontalSliderWidget), value,
                propertyChanged: (b, o, n) => ((HorizontalSliderWidget)b).InvalidateSurface());

        SKColor[] _fillColors;

        public bool IsValueShowed { get => (bool)GetValue(IsValueShowedProperty); set => SetValue(IsValueShowedProperty, value); }
        public bool IsWithoutKnob { get => (bool)GetValue(IsWithoutKnobProperty); set => SetValue(IsWithoutKnobProperty, value); }
        public bool IsAutomatic { get => (bool)GetValue(IsAutomaticProperty); set => SetValue(IsAutomaticProperty, value); }
        /// <summary>Fan with three speeds (set by the speed buttons, not by the slider's value).</summary>
        public bool Is3V { get => (bool)GetValue(Is3VProperty); set => SetValue(Is3VProperty, value); }
        public bool Is4V { get => (bool)GetValue(Is4VProperty); set => SetValue(Is4VProperty, value); }
        public bool Is4VAuto { get => (bool)GetValue(Is4VAutoProperty); set => SetValue(Is4VAutoProperty, value); }

        /// <summary>Colours of the fill, from its left end to the knob.</summary>
        public SKColor[] FillColors
        {
            get => _fillColors;
            set
            {
                _fillColors = value;
                InvalidateSurface();
            }
        }

        double IconSize => string.IsNullOrEmpty(SvgPath) ? 0 : Height;
        double KnobRadius => Height * (IsValueShowed ? 0.25 : 0.4);

        protected override double TrackLength => Width - IconSize - 2 * KnobRadius;

        protected override double TouchToTranslation(SKPoint location, float scale) => location.X / scale - IconSize - KnobRadius;

        protected override void Paint(SKCanvas canvas, SKImageInfo info, float scale)
        {
            canvas.Clear();
            if (info.Width <= 0 || info.Height <= 0)
                return;
            var icon = (float)(IconSize * scale);
            var radius = (float)(KnobRadius * scale);
            var y = IsValueShowed ? info.Height * 0.7f : info.Height / 2f;
            var start = icon + radius;
            var end = info.Width - radius;
            var knobX = start + (float)Fraction * (end - start);
            var stroke = (float)(StrokeWidth * scale);

            DrawIcon(canvas, new SKRect(0, 0, icon, info.Height));
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeWidth = stroke })
            {
                paint.Color = TrackColor;
                canvas.DrawLine(start, y, end, y, paint);
                var colors = IsAutomatic || Is4VAuto || IsDisabled || FillColors == null || FillColors.Length == 0
                    ? new[] { FillColor, FillColor }
                    : FillColors.Length == 1 ? new[] { FillColors[0], FillColors[0] } : FillColors;
                if (IsAutomatic || Is4VAuto)
                    colors = colors.Select(_ => UIHelper.MediumGray.ToSKColor()).ToArray();
                using (var shader = SKShader.CreateLinearGradient(new SKPoint(start, y), new SKPoint(end, y), colors, null, SKShaderTileMode.Clamp))
                {
                    paint.Shader = shader;
                    if (knobX > start)
                        canvas.DrawLine(start, y, knobX, y, paint);
                    paint.Shader = null;
                }
            }
            if (!IsWithoutKnob)
                using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = UIHelper.DarkGray.ToSKColor() })
                {
                    canvas.DrawCircle(knobX, y, radius, paint);
                    paint.Style = SKPaintStyle.Stroke;
                    paint.StrokeWidth = stroke / 2;
                    paint.Color = SKColors.White;
                    canvas.DrawCircle(knobX, y, radius - stroke / 4, paint);
                }
            if (IsValueShowed)
                using (var paint = new SKPaint { IsAntialias = true, Color = SKColors.White, TextAlign = SKTextAlign.Center, TextSize = info.Height * 0.35f })
                    canvas.DrawText(GetShowedSliderValue(), knobX, info.Height * 0.35f, paint);
        }
    }
}
