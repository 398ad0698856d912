/*
 * Draws an SVG icon centred on the surface, sized to two-thirds of the surface's shorter side,
 * optionally over a grey filled circle. The picture is scaled uniformly and offset by half its
 * scaled size. The canvas is translated to the surface centre, so together the two shifts centre
 * the icon.
 */
using System;
using System.Linq;


using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace Widgets.CustomButton
{
    using ByMeLib.Helper;
    using Widgets.SVGs;

    public class SvgIcon : SvgButton
    {
        public override void SvgButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas ca = e.Surface.Canvas;
            ca.Clear(SKColors.Transparent);

            // SvgWithoutCircle skips only the background; the icon is drawn the same way in both
            // cases.
            if(!SvgWithoutCircle)
            {
                // Nền tròn
                using (var p = new SKPaint
                {
                    IsStroke = false,
                    Style = SKPaintStyle.Fill,
                    IsAntialias = true,
                    IsDither = true,
                    Color = UIHelper.IconGrayBackground.ToSKColor()
                })
                {
                    var radius = Math.Min(e.Info.Width, e.Info.Height) / 2f;
                    ca.DrawCircle(e.Info.Width / 2f, e.Info.Height / 2f, radius, p);
                }
            }


            // SVG icon chính
            using (SKPaint p = new SKPaint())
            {
                var svg = SvgLoader.Instance.Load(Image);
                // Returning here leaves the surface cleared, or showing only the circle.
                if (svg == null)
                    return;


                // Update color if needed
                if (!ColorFilterDisabled)
                    p.ColorFilter = SKColorFilter.CreateBlendMode(ColorSvg, SKBlendMode.SrcATop);

                // Resize nhỏ hơn hình tròn
                var position = Math.Min(e.Info.Width, e.Info.Height);
                var maxDim = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                // Dividing by 1.5 keeps the icon inside the circle; a 90x90 surface and a 30x30
                // picture give 90/30/1.5 = 2, which draws a 60x60 icon.
                float scaleValue = position / maxDim/1.5f;
                var matrix = SKMatrix.CreateScale(scaleValue, scaleValue);

                // Dịch tâm
                matrix.TransX = -scaleValue * svg.Picture.CullRect.Width / 2;
                matrix.TransY = -scaleValue * svg.Picture.CullRect.Height / 2;

                ca.Translate(e.Info.Width / 2f, e.Info.Height / 2f); // tâm hóa
                ca.DrawPicture(svg.Picture, ref matrix, p);
            }
        }
    }
}
