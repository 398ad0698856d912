using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.SimpleSlider
{
    /// <summary>
    /// Vertical slider of a shutter's position: 0 at the top (open), the maximum at the bottom
    /// (closed); the track is filled from the top down to the knob. While the shutter travels
    /// (StartAnimation) an arrow runs from where it was to where it goes; AnimationStarted tells
    /// the page, IsDownAnimation the direction. A release after a drag starts the travel too.
    /// </summary>
    public class VerticalSliderWidget : SliderWidgetBase
    {
        const double ArrowStep = 0.05;
        double _animationFrom;
        double _animationTo;
        double _arrowFraction;
        bool _isAnimated;

        public event EventHandler AnimationStarted;
        public event EventHandler SliderTapped;

        /// <summary>False right after an up/down tap, so the first travel message is not shown.</summary>
        public bool HandleChangeToMessage { get; set; } = true;

        public bool IsDownAnimation => _animationTo > _animationFrom;

        public bool IsAnimated => _isAnimated;

        double KnobHeight => Width * 0.3;

        protected override double TrackLength => Height - KnobHeight;

        protected override double TouchToTranslation(SKPoint location, float scale) => location.Y / scale - KnobHeight / 2;

        /// <summary>The position shown is where the shutter is: travel starts from it.</summary>
        public void InitAnimation()
        {
            _animationFrom = _animationTo = Value;
        }

        public void StartAnimation(bool fromButtonClicked = false)
        {
            if (fromButtonClicked)
            {
                _animationFrom = _animationTo;
                _animationTo = Value;
            }
            if (_animationFrom == _animationTo)
                return;
            _arrowFraction = 0;
            AnimationStarted?.Invoke(this, EventArgs.Empty);
            if (_isAnimated)
                return;
            _isAnimated = true;
            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                if (!_isAnimated)
                    return false;
                _arrowFraction = _arrowFraction + ArrowStep > 1 ? 0 : _arrowFraction + ArrowStep;
                InvalidateSurface();
                return _isAnimated;
            });
        }

        public void StopAnimation()
        {
            _isAnimated = false;
            _animationFrom = _animationTo = Value;
            InvalidateSurface();
        }

        protected override void OnTouchStarted()
        {
            SliderTapped?.Invoke(this, EventArgs.Empty);
        }

        public override void OnPositionChanged(double translation)
        {
            base.OnPositionChanged(translation);
            _animationFrom = _animationTo;
            _animationTo = Value;
            StartAnimation();
        }

        protected override void Paint(SKCanvas canvas, SKImageInfo info, float scale)
        {
            canvas.Clear();
            if (info.Width <= 0 || info.Height <= 0)
                return;
            var knob = (float)(KnobHeight * scale);
            var stroke = (float)(StrokeWidth * scale);
            var x = info.Width / 2f;
            var top = knob / 2;
            var bottom = info.Height - knob / 2;
            var knobY = top + (float)Fraction * (bottom - top);
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round })
            {
                paint.StrokeWidth = info.Width * 0.35f;
                paint.Color = TrackColor;
                canvas.DrawLine(x, top, x, bottom, paint);
                paint.Color = FillColor;
                if (knobY > top)
                    canvas.DrawLine(x, top, x, knobY, paint);
                if (_isAnimated)
                {
                    var from = top + (float)FractionOf(_animationFrom) * (bottom - top);
                    var to = top + (float)FractionOf(_animationTo) * (bottom - top);
                    var y = from + (float)_arrowFraction * (to - from);
                    var size = info.Width * 0.12f;
                    var direction = to > from ? 1 : -1;
                    using (var path = new SKPath())
                    {
                        path.MoveTo(x - size, y - direction * size / 2);
                        path.LineTo(x, y + direction * size / 2);
                        path.LineTo(x + size, y - direction * size / 2);
                        paint.StrokeWidth = stroke;
                        paint.Color = UIHelper.LightGray.ToSKColor();
                        canvas.DrawPath(path, paint);
                    }
                }
            }
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = UIHelper.DarkGray.ToSKColor() })
            {
                var rect = new SKRect(info.Width * 0.1f, knobY - knob / 2, info.Width * 0.9f, knobY + knob / 2);
                canvas.DrawRoundRect(rect, knob / 2, knob / 2, paint);
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = stroke / 2;
                paint.Color = SKColors.White;
                canvas.DrawRoundRect(rect, knob / 2, knob / 2, paint);
            }
        }

        double FractionOf(double value) => UpperStep > LowerStep ? (value - LowerStep) / (UpperStep - LowerStep) : 0;
    }
}
