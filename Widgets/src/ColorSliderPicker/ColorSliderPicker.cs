using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SimpleSlider;
using Xamarin.Forms;

namespace Widgets.ColorSliderPicker
{
    /// <summary>
    /// Vertical picker of a light's level, MinColors (0) at the bottom to MaxColors at the top. As an
    /// intensity picker the bar fills from the bottom in the light's colour (R, G, B, see
    /// UpdateColor); as a colour picker (IsColorPicker) the bar shows the hues and the value picks
    /// one; as a white temperature picker (IsWhiteTemperaturePicker) it runs from warm to cold
    /// white. A drag raises ValueChanging while it moves and ValueChanged when the finger is lifted,
    /// both with the value and the colour under the knob. SetValue only moves the knob.
    /// </summary>
    public class ColorSliderPicker : ByMeContentView
    {
        public static readonly BindableProperty StrokeWidthProperty = Create(nameof(StrokeWidth), typeof(double), 3d);
        public static readonly BindableProperty STrapStrokeColorProperty = Create(nameof(STrapStrokeColor), typeof(Color), Color.Default);
        public static readonly BindableProperty SliderStrokeColorProperty = Create(nameof(SliderStrokeColor), typeof(Color), Color.White);
        public static readonly BindableProperty MaxColorsProperty = Create(nameof(MaxColors), typeof(int), 100);
        public static readonly BindableProperty MinColorsProperty = Create(nameof(MinColors), typeof(int), 0);
        public static readonly BindableProperty IsColorPickerProperty = Create(nameof(IsColorPicker), typeof(bool), false);
        public static readonly BindableProperty IsIntensityPickerProperty = Create(nameof(IsIntensityPicker), typeof(bool), false);
        public static readonly BindableProperty IsWhiteTemperaturePickerProperty = Create(nameof(IsWhiteTemperaturePicker), typeof(bool), false);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(ColorSliderPicker), value,
                propertyChanged: (b, o, n) => ((ColorSliderPicker)b).InvalidateSurface());

        /// <summary>Warm and cold ends of the white temperature bar.</summary>
        public static readonly SKColor WarmWhite = new SKColor(255, 169, 87);
        public static readonly SKColor ColdWhite = new SKColor(201, 226, 255);

        readonly ByMeSkCanvasView _canvas;
        double _value;
        bool _isMoving;

        public event EventHandler<SliderEventArgs> ValueChanging;
        public event EventHandler<SliderEventArgs> ValueChanged;

        public ColorSliderPicker()
        {
            _canvas = new ByMeSkCanvasView { EnableTouchEvents = true };
            _canvas.PaintSurface += OnPaintSurface;
            _canvas.Touch += OnTouch;
            Content = _canvas;
        }

        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        /// <summary>Colour of the bar's border.</summary>
        public Color STrapStrokeColor { get => (Color)GetValue(STrapStrokeColorProperty); set => SetValue(STrapStrokeColorProperty, value); }
        /// <summary>Colour of the knob's border.</summary>
        public Color SliderStrokeColor { get => (Color)GetValue(SliderStrokeColorProperty); set => SetValue(SliderStrokeColorProperty, value); }
        /// <summary>Top value (number of steps).</summary>
        public int MaxColors { get => (int)GetValue(MaxColorsProperty); set => SetValue(MaxColorsProperty, value); }
        /// <summary>Bottom value.</summary>
        public int MinColors { get => (int)GetValue(MinColorsProperty); set => SetValue(MinColorsProperty, value); }
        public bool IsColorPicker { get => (bool)GetValue(IsColorPickerProperty); set => SetValue(IsColorPickerProperty, value); }
        public bool IsIntensityPicker { get => (bool)GetValue(IsIntensityPickerProperty); set => SetValue(IsIntensityPickerProperty, value); }
        public bool IsWhiteTemperaturePicker { get => (bool)GetValue(IsWhiteTemperaturePickerProperty); set => SetValue(IsWhiteTemperaturePickerProperty, value); }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public double Value => _value;

        /// <summary>
        /// Moves the knob to value, the light's level as the pages give it, counted from MinColors
        /// (a white of 30 on 260..360 is 290: Value then reads it on MinColors..MaxColors, as the
        /// pages send it); kept within MinColors..MaxColors, raises no event.
        /// </summary>
        public void SetValue(double value) => MoveTo(MinColors + value);

        void MoveTo(double value)
        {
            if (double.IsNaN(value))
                return;
            _value = Math.Max(MinColors, Math.Min(MaxColors, value));
            InvalidateSurface();
        }

        /// <summary>The light's colour, as red, green and blue bytes.</summary>
        public void UpdateColor(byte[] rgb)
        {
            R = rgb[0];
            G = rgb[1];
            B = rgb[2];
            InvalidateSurface();
        }

        /// <summary>Colour the bar shows at a fraction (0 bottom, 1 top) of its height.</summary>
        public SKColor ColorAt(double fraction)
        {
            fraction = Math.Max(0, Math.Min(1, fraction));
            if (IsColorPicker)
                return SKColor.FromHsl((float)(fraction * 360), 100, 50);
            if (IsWhiteTemperaturePicker)
                return Blend(WarmWhite, ColdWhite, fraction);
            return new SKColor(R, G, B);
        }

        static SKColor Blend(SKColor from, SKColor to, double fraction) =>
            new SKColor((byte)(from.Red + (to.Red - from.Red) * fraction),
                (byte)(from.Green + (to.Green - from.Green) * fraction),
                (byte)(from.Blue + (to.Blue - from.Blue) * fraction));

        public double Fraction => MaxColors > MinColors ? (_value - MinColors) / (MaxColors - MinColors) : 0;

        /// <summary>Value at a height (in the view's units) from the bar's top.</summary>
        public double ValueAt(double y)
        {
            var length = Height - Width;
            if (length <= 0)
                return _value;
            var fraction = 1 - Math.Max(0, Math.Min(1, (y - Width / 2) / length));
            return Math.Round(MinColors + fraction * (MaxColors - MinColors));
        }

        void OnTouch(object sender, SKTouchEventArgs e)
        {
            var scale = _canvas.CanvasSize.Height / (float)Math.Max(Height, 1);
            var y = e.Location.Y / (scale > 0 ? scale : 1);
            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                case SKTouchAction.Moved:
                    _isMoving = true;
                    MoveTo(ValueAt(y));
                    ValueChanging?.Invoke(this, Args());
                    break;
                case SKTouchAction.Released:
                    if (_isMoving)
                    {
                        _isMoving = false;
                        MoveTo(ValueAt(y));
                        ValueChanged?.Invoke(this, Args());
                    }
                    break;
                case SKTouchAction.Cancelled:
                    _isMoving = false;
                    break;
            }
            e.Handled = true;
        }

        SliderEventArgs Args()
        {
            var color = ColorAt(Fraction);
            return new SliderEventArgs { Value = _value, SelectedColor = new ColorRGB(color.Red, color.Green, color.Blue) };
        }

        public void InvalidateSurface() => _canvas?.InvalidateSurface();

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            var info = e.Info;
            canvas.Clear();
            if (info.Width <= 0 || info.Height <= 0)
                return;
            var scale = info.Width / (float)Math.Max(Width, 1);
            var stroke = (float)(StrokeWidth * scale);
            var bar = new SKRect(stroke, stroke, info.Width - stroke, info.Height - stroke);
            var corner = bar.Width / 2;
            var knobY = bar.Bottom - corner - (float)Fraction * (bar.Height - 2 * corner);
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill })
            {
                if (IsColorPicker || IsWhiteTemperaturePicker)
                {
                    var colors = new SKColor[7];
                    for (var i = 0; i < colors.Length; i++)
                        colors[i] = ColorAt(i / 6.0);
                    paint.Shader = SKShader.CreateLinearGradient(new SKPoint(0, bar.Bottom), new SKPoint(0, bar.Top), colors, null, SKShaderTileMode.Clamp);
                    canvas.DrawRoundRect(bar, corner, corner, paint);
                    paint.Shader = null;
                }
                else
                {
                    paint.Color = UIHelper.SliderGray.ToSKColor();
                    canvas.DrawRoundRect(bar, corner, corner, paint);
                    canvas.Save();
                    canvas.ClipRect(new SKRect(bar.Left, knobY, bar.Right, bar.Bottom));
                    paint.Color = ColorAt(Fraction);
                    canvas.DrawRoundRect(bar, corner, corner, paint);
                    canvas.Restore();
                }
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = stroke;
                paint.Color = (STrapStrokeColor == Color.Default ? UIHelper.BorderGray : STrapStrokeColor).ToSKColor();
                canvas.DrawRoundRect(bar, corner, corner, paint);
                paint.Color = SliderStrokeColor.ToSKColor();
                canvas.DrawCircle(bar.MidX, knobY, corner - stroke, paint);
            }
        }

        public override void Dispose()
        {
            _canvas.PaintSurface -= OnPaintSurface;
            _canvas.Touch -= OnTouch;
        }
    }
}
