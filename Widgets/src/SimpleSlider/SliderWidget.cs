using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.SimpleSlider
{
    /// <summary>
    /// Vertical bar slider (volume, output level): a rounded bar filled from the bottom up to the
    /// value, with an optional icon under it. With IsAnimationEnabled a new value is reached by a
    /// short glide of the fill; StopAnimation ends the glide at the value.
    /// </summary>
    public class SliderWidget : SliderWidgetBase
    {
        const double AnimationStep = 0.04;
        double _shownFraction;
        bool _isAnimating;

        double IconSize => string.IsNullOrEmpty(SvgPath) ? 0 : Width;

        protected override double TrackLength => Height - IconSize;

        protected override double TouchToTranslation(SKPoint location, float scale) => TrackLength - location.Y / scale;

        protected override void OnValueSet()
        {
            if (!IsAnimationEnabled || IsScrolling)
            {
                StopAnimation();
                return;
            }
            if (_isAnimating)
                return;
            _isAnimating = true;
            Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (!_isAnimating)
                    return false;
                var target = Fraction;
                var delta = target - _shownFraction;
                _shownFraction = Math.Abs(delta) <= AnimationStep ? target : _shownFraction + Math.Sign(delta) * AnimationStep;
                InvalidateSurface();
                _isAnimating = _shownFraction != target;
                return _isAnimating;
            });
        }

        /// <summary>Ends the glide: the fill shows the value at once.</summary>
        public void StopAnimation()
        {
            _isAnimating = false;
            _shownFraction = Fraction;
            InvalidateSurface();
        }

        /// <summary>Redraws the bar after its size or value changed from outside.</summary>
        public void UpdateSheetSlider()
        {
            if (!_isAnimating)
                _shownFraction = Fraction;
            InvalidateSurface();
        }

        protected override void Paint(SKCanvas canvas, SKImageInfo info, float scale)
        {
            canvas.Clear();
            if (info.Width <= 0 || info.Height <= 0)
                return;
            var icon = (float)(IconSize * scale);
            var stroke = (float)(StrokeWidth * scale);
            var bar = new SKRect(stroke / 2, stroke / 2, info.Width - stroke / 2, info.Height - icon - stroke / 2);
            var corner = bar.Width / 2;
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = TrackColor })
            {
                canvas.DrawRoundRect(bar, corner, corner, paint);
                var fill = new SKRect(bar.Left, bar.Bottom - (float)_shownFraction * bar.Height, bar.Right, bar.Bottom);
                canvas.Save();
                canvas.ClipRect(fill);
                paint.Color = FillColor;
                canvas.DrawRoundRect(bar, corner, corner, paint);
                canvas.Restore();
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = stroke;
                paint.Color = UIHelper.BorderGray.ToSKColor();
                canvas.DrawRoundRect(bar, corner, corner, paint);
            }
            DrawIcon(canvas, new SKRect(0, info.Height - icon, info.Width, info.Height));
        }
    }
}
