/*
 * Paints a button face in SkiaSharp pixels with the origin moved to the canvas centre. It draws a
 * rounded square in the icon background colour at the set opacity, then the loaded SVG icon tinted
 * with IconColor and scaled to fit, then a circular overlay when the button is disabled. Errors
 * while drawing the icon are swallowed.
 */
using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SVGs;
using Xamarin.Forms;

namespace Widgets.CustomButton
{
    public class SquareButton : CircularButton
    {
        public override void OnButtonPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            // Converts StrokeWidth from view units to pixels using the ratio of pixel width to
            // view width.
            var strokeWidth = (float)(StrokeWidth / Width * info.Width);

            canvas.Translate(info.Width / 2f, info.Height / 2f);
            canvas.Clear();

            var tmp = new Color(IconBackgroundColor.R, IconBackgroundColor.G, IconBackgroundColor.B,
                OpacityBackgroundColor);
            using (var circlePaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = strokeWidth,
                Color = tmp.ToSKColor()
            })
            {
                var backgroundSize = Math.Min(info.Width, info.Height);

                // E.g. a 200x100 canvas gives backgroundSize 100; with FullDimension false,
                // borderRadius is 40, so the square spans 80 pixels.
                var backgroundDimension = FullDimension ? 2f : 2.5f;
                var borderRadius = backgroundSize / backgroundDimension;

                var rect = new SKRect(-borderRadius, -borderRadius, borderRadius, borderRadius);
                // Corner radius stays 10 pixels whatever the button size.
                canvas.DrawRoundRect(rect, 10, 10, circlePaint);

                using (var paint = new SKPaint()
                {
                    Style = SKPaintStyle.Stroke,
                    IsAntialias = true,
                    IsDither = true,
                    StrokeWidth = strokeWidth,
                })
                {
                    try
                    {
                        var skSvg = SvgLoader.Instance.Load(IconCategory, false);
                        // A missing icon ends painting here, so the disabled overlay is not drawn
                        // either.
                        if (skSvg == null) return;

                        // SrcIn keeps the icon's shape but replaces its colours with IconColor.
                        paint.ColorFilter = SKColorFilter.CreateBlendMode(IconColor.ToSKColor(), SKBlendMode.SrcIn);
                        var max = Math.Max(skSvg.Picture.CullRect.Width, skSvg.Picture.CullRect.Height);
                        // The icon's longest side becomes borderRadius: a 50x25 picture with
                        // borderRadius 40 scales by 0.8 to 40x20.
                        var scaleNum = (float)backgroundSize / backgroundDimension / max;
                        var matrix = SKMatrix.MakeScale(scaleNum, scaleNum);
                        // Shifting by half the scaled size centres the icon on the origin.
                        matrix.TransX = -scaleNum * (float)skSvg.Picture.CullRect.Width / 2f;
                        matrix.TransY = -scaleNum * (float)skSvg.Picture.CullRect.Height / 2f;

                        canvas.DrawPicture(skSvg.Picture, ref matrix, paint);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                using (var paint = new SKPaint()
                {
                    IsAntialias = true,
                    IsDither = true,
                    Style = SKPaintStyle.Fill,
                    Color = UIHelper.DisabledButtonOverlay.ToSKColor()
                })
                {
                    if (!IsEnabled)
                    {
                        // The overlay circle's radius is borderRadius shrunk by Spacing.
                        canvas.DrawCircle(0, 0, backgroundSize / backgroundDimension - Spacing, paint);
                    }
                }
            }
        }
    }
}
