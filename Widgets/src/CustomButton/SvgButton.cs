using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SVGs;
using Xamarin.Forms;

namespace Widgets.CustomButton
{
    /// <summary>
    /// Button drawing the SVG named by Image, tinted with ColorSvg (unless ColorFilterDisabled) and
    /// dimmed by the mask colour while IsDisabled. Subclasses draw their own variant in
    /// SvgButton_PaintSurface.
    /// </summary>
    public class SvgButton : ContentView
    {
        public static readonly BindableProperty ImageProperty = Create(nameof(Image), typeof(string), null);
        public static readonly BindableProperty ColorSvgProperty = Create(nameof(ColorSvg), typeof(SKColor), SKColors.White);
        public static readonly BindableProperty ColorFilterDisabledProperty = Create(nameof(ColorFilterDisabled), typeof(bool), false);
        public static readonly BindableProperty IsDisabledProperty = Create(nameof(IsDisabled), typeof(bool), false);
        public static readonly BindableProperty SvgWithoutCircleProperty = Create(nameof(SvgWithoutCircle), typeof(bool), true);
        public static readonly BindableProperty SvgDimensionProperty = Create(nameof(SvgDimension), typeof(float), 1f);
        public static readonly BindableProperty ScalingProperty = Create(nameof(Scaling), typeof(float), 1f);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(SvgButton), value,
                propertyChanged: (b, o, n) => ((SvgButton)b).InvalidateSurface());

        /// <summary>Colour laid over the icon while disabled.</summary>
        protected SKColor _maskColor = new SKColor(0x21, 0x21, 0x21, 0xBF);

        readonly ByMeButton _canvas = new ByMeButton();

        public event EventHandler<EventArgsButtonClicked> Clicked;

        public SvgButton()
        {
            _canvas.PaintSurface += (s, e) => SvgButton_PaintSurface(s, e);
            _canvas.Clicked += (s, e) =>
            {
                if (!IsDisabled)
                    Clicked?.Invoke(this, e);
            };
            Content = _canvas;
        }

        public string Image { get => (string)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public SKColor ColorSvg { get => (SKColor)GetValue(ColorSvgProperty); set => SetValue(ColorSvgProperty, value); }
        public bool ColorFilterDisabled { get => (bool)GetValue(ColorFilterDisabledProperty); set => SetValue(ColorFilterDisabledProperty, value); }
        public bool IsDisabled { get => (bool)GetValue(IsDisabledProperty); set => SetValue(IsDisabledProperty, value); }
        public bool SvgWithoutCircle { get => (bool)GetValue(SvgWithoutCircleProperty); set => SetValue(SvgWithoutCircleProperty, value); }
        public float SvgDimension { get => (float)GetValue(SvgDimensionProperty); set => SetValue(SvgDimensionProperty, value); }
        /// <summary>Share of the shorter side the icon takes.</summary>
        public float Scaling { get => (float)GetValue(ScalingProperty); set => SetValue(ScalingProperty, value); }

        public void InvalidateSurface() => _canvas.InvalidateSurface();

        /// <summary>Source-over of the mask colour on the icon colour.</summary>
        protected static SKColor AlphaBlending(SKColor mask, SKColor color)
        {
            float a = mask.Alpha / 255f;
            return new SKColor((byte)(mask.Red * a + color.Red * (1 - a)), (byte)(mask.Green * a + color.Green * (1 - a)),
                (byte)(mask.Blue * a + color.Blue * (1 - a)), color.Alpha);
        }

        public virtual void SvgButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            var svg = SvgLoader.Instance.Load(Image);
            if (svg?.Picture == null)
                return;
            using (var paint = new SKPaint { IsAntialias = true })
            {
                if (IsDisabled)
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(AlphaBlending(_maskColor, ColorSvg), SKBlendMode.SrcATop);
                else if (!ColorFilterDisabled)
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(ColorSvg, SKBlendMode.SrcATop);
                var bounds = svg.Picture.CullRect;
                float ratio = Math.Min(e.Info.Width, e.Info.Height) * Scaling * SvgDimension / Math.Max(bounds.Width, bounds.Height);
                var matrix = SKMatrix.CreateScale(ratio, ratio);
                PlaceIcon(ref matrix, e.Info, ratio * bounds.Width, ratio * bounds.Height);
                canvas.DrawPicture(svg.Picture, ref matrix, paint);
            }
        }

        /// <summary>Moves the scaled icon (width by height) into the surface: centred.</summary>
        protected virtual void PlaceIcon(ref SKMatrix matrix, SKImageInfo info, float width, float height)
        {
            matrix.TransX = (info.Width - width) / 2f;
            matrix.TransY = (info.Height - height) / 2f;
        }
    }
}
