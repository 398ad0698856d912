/*
 * Draws SVG icons, shape backgrounds and a progress bar onto SkiaSharp canvases, and turns an SVG
 * into a Forms ImageSource. Most drawing helpers work around the canvas origin and expect the
 * caller to have translated the canvas first. DrawPreloadedSvg instead translates the canvas
 * itself and leaves that translation in place. DrawSvg and DrawPreloadedSvg dispose the paint they
 * are given, so the caller must not reuse it. Both tint the picture with a SrcIn blend filter,
 * which replaces the colour of every drawn pixel and keeps its alpha.
 */
using System;
using System.IO;
using ByMeLib.ExtensionsAndUtils;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Widgets.IconWidget;
using Widgets.SVGs;
using Xamarin.Forms;

namespace Widgets.Common
{
    /// <summary>
    /// Drawing helpers for SVG icons and widget backgrounds
    /// </summary>
    public static class SkiaUtil
    {
        public static void DrawPreloadedSvg(SKCanvas canvas, SKPaint paint, SKSvg svg, SKColor svgColor, float diameter, SKImageInfo info, float horizontalTranslation = 0f, float scaleValue = 1.2f)
        {
            try
            {
                // The paint passed in is disposed when this block ends.
                using (paint)
                {
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(svgColor, SKBlendMode.SrcIn);

                    float maxSide = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                    // Example: diameter 100, a 50-unit largest side and the default scaleValue 1.2
                    // give a scale of 2.4.
                    float scale = scaleValue * (diameter / maxSide);
                    SKMatrix matrix = SKMatrix.MakeScale(scale, scale);

                    // Centres the scaled picture horizontally. With a 300-pixel width and a
                    // picture 50 units wide at scale 2.4, translateX is 150 - 60 = 90.
                    float translateX = info.Width / 2f - svg.Picture.CullRect.Width * scale / 2f;
                    // A horizontalTranslation of 0 puts the picture's top edge at info.Height. A
                    // value of 1 puts its bottom edge there.
                    float translateY = info.Height - svg.Picture.CullRect.Height * scale * horizontalTranslation;
                    // This translation is not restored, so later drawing on the same canvas is
                    // shifted too.
                    canvas.Translate(translateX, translateY);
                    canvas.DrawPicture(svg.Picture, ref matrix, paint);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paints a rounded bar that fills the whole surface, then a coloured portion whose length
        /// follows increment. SKColor.Parse throws if HexColor cannot be parsed.
        /// </summary>
        public static void OnTimePickerPaintSurface(object sender, SKPaintSurfaceEventArgs args, float increment, string HexColor = "#FFC006")
        {
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear();

            // Only the upper bound is clamped; values below 0 pass through unchanged.
            if (increment > 1f)
                increment = 1f;

            // The stroke is as thick as the surface is tall. With round caps, a line from h/2 to w
            // - h/2 covers the full rectangle as a pill shape.
            SKPaint strokePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Black,
                StrokeWidth = info.Height,
                IsAntialias = true,
                IsDither = true
            };

            using (SKPaint paint = strokePaint)
            {
                //Background bar
                SKPath path = new SKPath();
                path.MoveTo(info.Height / 2f, info.Height / 2f);
                path.LineTo(info.Width - info.Height / 2f, info.Height / 2f);
                paint.StrokeCap = SKStrokeCap.Round;
                canvas.DrawPath(path, paint);

                //Progress bar
                path = new SKPath();
                path.MoveTo(info.Height / 2f, info.Height / 2f);
                // Example: width 400, height 40 and increment 0.5 give a length of 180, so the bar
                // ends at x = 200.
                float length = increment * (info.Width - info.Height);
                // True for every length except exactly h/2. In that one case the end point equals
                // the start point.
                if (length > info.Height / 2f || length < info.Height / 2f)
                {
                    path.LineTo(length + info.Height / 2, info.Height / 2f);
                }
                else
                {
                    path.LineTo(info.Height / 2f, info.Height / 2f);
                }
                paint.Color = SKColor.Parse(HexColor);
                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// Loads the SVG by file name and draws it centred on the canvas origin. The given paint is
        /// disposed afterwards.
        /// </summary>
        public static void DrawSvg(SKCanvas canvas, SKPaint paint, string svgFileName, SKColor svgColor, float radius, SKImageInfo info, float factor = 0f, bool NaturalColor = false)
        {
            try
            {
                using (paint)
                {
                    SKSvg svg = SvgLoader.Instance.Load(svgFileName, false);
                    // If the loader returns null, the method returns and nothing is drawn.
                    if (svg == null)
                        return;

                    // With NaturalColor set, no filter is applied and the SVG keeps its own
                    // colours.
                    if (!NaturalColor)
                    {
                        paint.ColorFilter = SKColorFilter.CreateBlendMode(svgColor, SKBlendMode.SrcIn);
                    }

                    float maxSide = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                    // The largest side of the icon becomes 1.2 × radius. Example: radius 50 and a
                    // 100-unit side give a scale of 0.6.
                    float scale = 1.2f * radius / maxSide;
                    SKMatrix matrix = SKMatrix.MakeScale(scale, scale);
                    // Offsets by half the scaled size so the picture is centred on (0,0). factor
                    // lifts it further up by that many pixels. A 100x80 picture at scale 0.6 gets
                    // TransX -30 and TransY -(24 + factor).
                    matrix.TransX = -scale * svg.Picture.CullRect.Width / 2f;
                    matrix.TransY = -(scale * svg.Picture.CullRect.Height / 2f + factor);
                    canvas.DrawPicture(svg.Picture, ref matrix, paint);
                }
            }
            catch (Exception ex)
            {
                Comm.Common.Utils.TraceException(ex);
            }
        }

        /// <summary>
        /// Draws around the origin. Shape values other than Square and Circle draw nothing.
        /// </summary>
        public static void DrawBackground(IconWidgetShape shape, SKCanvas canvas, SKPaint paint, float radius)
        {
            switch (shape)
            {
                case IconWidgetShape.Square:
                    // A square with side 2 × radius and 10-pixel corner radii.
                    SKRect rect = new SKRect(-radius, -radius, radius, radius);
                    canvas.DrawRoundRect(rect, 10f, 10f, paint);
                    break;
                case IconWidgetShape.Circle:
                    // Subtracting the stroke width keeps a stroked outline inside the radius. With
                    // a fill paint of width 0, the circle has the full radius.
                    canvas.DrawCircle(0f, 0f, radius - paint.StrokeWidth, paint);
                    break;
            }
        }

        /// <summary>
        /// Builds a five-point open path in the square of half-side radius. Filled, it closes into
        /// a pentagon: with isRight it is flat on the right and pointed at the left middle, and
        /// otherwise mirrored.
        /// </summary>
        public static void DrawBackgroundMobile(SKCanvas canvas, SKPaint paint, float radius, bool isRight)
        {
            SKPoint topLeft = new SKPoint(-radius, -radius);
            SKPoint topCenter = new SKPoint(0f, -radius);
            SKPoint topRight = new SKPoint(radius, -radius);
            SKPoint centerRight = new SKPoint(radius, 0f);
            SKPoint bottomCenter = new SKPoint(0f, radius);
            SKPoint centerLeft = new SKPoint(-radius, 0f);
            SKPoint bottomLeft = new SKPoint(-radius, radius);
            SKPoint bottomRight = new SKPoint(radius, radius);

            SKPath path = new SKPath();
            if (isRight)
            {
                path.MoveTo(topRight);
                path.LineTo(topCenter);
                path.LineTo(centerLeft);
                path.LineTo(bottomCenter);
                path.LineTo(bottomRight);
            }
            else
            {
                path.MoveTo(topLeft);
                path.LineTo(topCenter);
                path.LineTo(centerRight);
                path.LineTo(bottomCenter);
                path.LineTo(bottomLeft);
            }
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Renders the SVG into a density-scaled bitmap, encodes it, and wraps the bytes in an
        /// ImageSource. Returns null when the SVG or its picture cannot be loaded.
        /// </summary>
        public static ImageSource GetAsImageSource(string svgImage, float width, float height, Color color)
        {
            SKSvg svg = SvgLoader.Instance.Load(svgImage, false);
            if (svg?.Picture != null)
            {
                float density = (float)Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density;
                SKRect bounds = svg.Picture.CullRect;
                float maxSide = Math.Max(bounds.Width, bounds.Height);
                // Fits the largest side into the smaller pixel dimension. Example: 24x24 at
                // density 3 gives a 72x72 bitmap, and a 48-unit side gives a scale of 1.5. The
                // picture is drawn from the top-left corner, not centred.
                float scale = Math.Min((int)(width * density), (int)(height * density)) / maxSide;
                SKMatrix matrix = SKMatrix.MakeScale(scale, scale);

                SKBitmap bitmap = new SKBitmap((int)(width * density), (int)(height * density), false);
                SKPaint paint = new SKPaint
                {
                    ColorFilter = SKColorFilter.CreateBlendMode(color.ToSKColor(), SKBlendMode.SrcIn)
                };
                new SKCanvas(bitmap).DrawPicture(svg.Picture, ref matrix, paint);

                SKData data = SKImage.FromBitmap(bitmap).Encode();
                byte[] bytes = data.ToArray();
                // The stream lambda returns a new stream over the encoded bytes each time, so every
                // read starts at the beginning.
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }

            return null;
        }

        /// <summary>
        /// Passes X with the canvas width and Y with the canvas height, separately, to
        /// MathUtils.NormalizeInRange with the same bounds.
        /// </summary>
        public static SKPoint GetNormalizedLocationInLowerUpperBoundRange(SKPoint touchLocation, ByMeSkCanvasView view, float lowerBound, float upperBound)
        {
            float x = touchLocation.X;
            float y = touchLocation.Y;
            SKSize canvasSize = view.CanvasSize;

            float normalizedX = MathUtils.NormalizeInRange(x, canvasSize.Width, lowerBound, upperBound, 0f);
            float normalizedY = MathUtils.NormalizeInRange(y, canvasSize.Height, lowerBound, upperBound, 0f);

            return new SKPoint(normalizedX, normalizedY);
        }
    }
}
