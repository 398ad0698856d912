/*
 * Singleton that builds the stroke paints used to draw gauge slices and lines. Each call allocates
 * a new SKPaint, which is disposable, so its caller owns it.
 */
using SkiaSharp;
namespace Widgets.ClimaGauge
{
    public class SkPaintFactory
    {
        public static readonly SkPaintFactory Instance = new SkPaintFactory();

        private SkPaintFactory() { }

        public SKPaint GetSlice(SKColor ofColor, bool isEditModality)
        {
            // Edit mode doubles the slice stroke from 0.25 to 0.5.
            float strokeWidth = isEditModality ? 0.5f : 0.25f;

            return new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = strokeWidth,
                StrokeCap = SKStrokeCap.Butt,
                Color = ofColor,
                IsAntialias = true,
                IsDither = true
            };
        }
        /// <summary>
        /// Lines use a much thinner 0.005 stroke.
        /// </summary>
        public SKPaint GetLine(SKColor ofColor)
        {
            return new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = ofColor,
                StrokeWidth = 0.005f,
                StrokeCap = SKStrokeCap.Butt,
                IsAntialias = true,
                IsDither = true
            };
        }

    }
}
