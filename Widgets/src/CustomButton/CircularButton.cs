using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SVGs;
using Xamarin.Forms;

namespace Widgets.CustomButton
{
    /// <summary>
    /// Round button: a background circle (filled, or only bordered) with the tinted icon named by
    /// IconCategory, an optional text under it, and an overlay while disabled.
    /// </summary>
    public class CircularButton : ByMeButton
    {
        public static readonly BindableProperty IconCategoryProperty = Create(nameof(IconCategory), typeof(string), null);
        public static readonly BindableProperty TextProperty = Create(nameof(Text), typeof(string), null);
        public static readonly BindableProperty FullDimensionProperty = Create(nameof(FullDimension), typeof(bool), false);
        public static readonly BindableProperty IconBackgroundColorProperty = Create(nameof(IconBackgroundColor), typeof(Color), Color.Transparent);
        public static readonly BindableProperty IconColorProperty = Create(nameof(IconColor), typeof(Color), Color.White);
        public static readonly BindableProperty IsActiveProperty = Create(nameof(IsActive), typeof(bool), false);
        public static readonly BindableProperty IconBackgroundColorFillProperty = Create(nameof(IconBackgroundColorFill), typeof(bool), true);
        public static readonly BindableProperty DrawBorderProperty = Create(nameof(DrawBorder), typeof(bool), false);
        public static readonly BindableProperty SvgDimensionProperty = Create(nameof(SvgDimension), typeof(float), 1f);
        public static readonly BindableProperty TextHeightPaddingProperty = Create(nameof(TextHeightPadding), typeof(double), 0d);
        public static readonly BindableProperty OpacityBackgroundColorProperty = Create(nameof(OpacityBackgroundColor), typeof(double), 1d);
        public static readonly BindableProperty ForceBlackTextProperty = Create(nameof(ForceBlackText), typeof(bool), false);
        public static readonly BindableProperty SpacingProperty = Create(nameof(Spacing), typeof(float), 0f);
        public static readonly BindableProperty StrokeWidthProperty = Create(nameof(StrokeWidth), typeof(double), 2d);
        public static readonly BindableProperty ColorFilterDisabledProperty = Create(nameof(ColorFilterDisabled), typeof(bool), false);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(CircularButton), value,
                propertyChanged: (b, o, n) => ((CircularButton)b).InvalidateSurface());

        public string IconCategory { get => (string)GetValue(IconCategoryProperty); set => SetValue(IconCategoryProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        /// <summary>The background spans the whole shorter side, not 80% of it.</summary>
        public bool FullDimension { get => (bool)GetValue(FullDimensionProperty); set => SetValue(FullDimensionProperty, value); }
        public Color IconBackgroundColor { get => (Color)GetValue(IconBackgroundColorProperty); set => SetValue(IconBackgroundColorProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public bool IconBackgroundColorFill { get => (bool)GetValue(IconBackgroundColorFillProperty); set => SetValue(IconBackgroundColorFillProperty, value); }
        public bool DrawBorder { get => (bool)GetValue(DrawBorderProperty); set => SetValue(DrawBorderProperty, value); }
        /// <summary>Size of the icon relative to the background's radius.</summary>
        public float SvgDimension { get => (float)GetValue(SvgDimensionProperty); set => SetValue(SvgDimensionProperty, value); }
        /// <summary>Height kept under the circle for the text.</summary>
        public double TextHeightPadding { get => (double)GetValue(TextHeightPaddingProperty); set => SetValue(TextHeightPaddingProperty, value); }
        public double OpacityBackgroundColor { get => (double)GetValue(OpacityBackgroundColorProperty); set => SetValue(OpacityBackgroundColorProperty, value); }
        public bool ForceBlackText { get => (bool)GetValue(ForceBlackTextProperty); set => SetValue(ForceBlackTextProperty, value); }
        public float Spacing { get => (float)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        public bool ColorFilterDisabled { get => (bool)GetValue(ColorFilterDisabledProperty); set => SetValue(ColorFilterDisabledProperty, value); }

        protected override void OnPaint(SKPaintSurfaceEventArgs e) => OnButtonPaintSurface(this, e);

        public virtual void OnButtonPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();
            float scale = Width > 0 ? (float)(info.Width / Width) : 1f;
            float textHeight = string.IsNullOrEmpty(Text) ? 0 : (float)(TextHeightPadding * scale);
            float size = Math.Min(info.Width, info.Height - textHeight);
            if (size <= 0)
                return;
            float radius = size / (FullDimension ? 2f : 2.5f);
            var strokeWidth = (float)StrokeWidth * scale;

            canvas.Save();
            canvas.Translate(info.Width / 2f, (info.Height - textHeight) / 2f);
            var background = new Color(IconBackgroundColor.R, IconBackgroundColor.G, IconBackgroundColor.B,
                IconBackgroundColor.A * OpacityBackgroundColor);
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = background.ToSKColor() })
            {
                if (IconBackgroundColorFill)
                    canvas.DrawCircle(0, 0, radius, paint);
                if (DrawBorder || IsActive)
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.StrokeWidth = strokeWidth;
                    paint.Color = (IsActive ? IconColor : background).ToSKColor();
                    canvas.DrawCircle(0, 0, radius - strokeWidth / 2, paint);
                }
            }

            var svg = SvgLoader.Instance.Load(IconCategory);
            if (svg?.Picture != null)
            {
                using (var paint = new SKPaint { IsAntialias = true })
                {
                    if (!ColorFilterDisabled)
                        paint.ColorFilter = SKColorFilter.CreateBlendMode(IconColor.ToSKColor(), SKBlendMode.SrcIn);
                    var bounds = svg.Picture.CullRect;
                    float ratio = radius * SvgDimension / Math.Max(bounds.Width, bounds.Height);
                    var matrix = SKMatrix.CreateScale(ratio, ratio);
                    matrix.TransX = -ratio * bounds.Width / 2f;
                    matrix.TransY = -ratio * bounds.Height / 2f;
                    canvas.DrawPicture(svg.Picture, ref matrix, paint);
                }
            }

            if (!IsEnabled)
                using (var paint = new SKPaint { IsAntialias = true, Color = UIHelper.DisabledButtonOverlay.ToSKColor() })
                    canvas.DrawCircle(0, 0, radius - Spacing, paint);
            canvas.Restore();

            if (textHeight > 0)
                using (var paint = new SKPaint { IsAntialias = true, TextSize = textHeight * 0.8f, TextAlign = SKTextAlign.Center,
                    Color = (ForceBlackText ? Color.Black : UIHelper.TextColor).ToSKColor() })
                    canvas.DrawText(Text, info.Width / 2f, info.Height - textHeight * 0.2f, paint);
        }
    }

    /// <summary>CircularButton of the portrait layouts; IsRight tells the button on the right of a pair.</summary>
    public class PortraitCircularButton : CircularButton
    {
        public bool IsRight { get; set; }
    }
}
