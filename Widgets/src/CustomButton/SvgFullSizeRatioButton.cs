/*
 * Draws the button's SVG scaled uniformly to fit inside the surface, centred vertically but
 * left-aligned horizontally, with optional tinting.
 */
using System;
using System.Linq;


using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace Widgets.CustomButton
{
    using Widgets.SVGs;

    public class SvgFullSizeRatioButton : SvgButton
    {
        public override void SvgButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas ca = e.Surface.Canvas;
            ca.Clear(SKColors.Transparent);

            using (SKPaint p = new SKPaint())
            {
                var svg = SvgLoader.Instance.Load(Image);
                if (svg == null)
                    return;

                if (!ColorFilterDisabled)
                    p.ColorFilter = SKColorFilter.CreateBlendMode(ColorSvg, SKBlendMode.SrcATop);

                var xRatio = e.Info.Width / svg.Picture.CullRect.Width;
                var yRatio = e.Info.Height / svg.Picture.CullRect.Height;

                // The smaller ratio keeps the whole picture inside. A 200x100 surface and a 50x50
                // picture give ratios 4 and 2, so ratio 2 draws the picture at 100x100.
                var ratio = Math.Min(xRatio, yRatio);


                var matrix = SKMatrix.CreateScale(ratio, ratio);

                // Moves the picture down by half the unused height; in the example the picture
                // fills the height, so the shift is 0.
                ca.Translate(0, (e.Info.Height - svg.Picture.CullRect.Height * ratio) / 2);

                // When disabled, this filter replaces any filter set earlier, even when
                // ColorFilterDisabled is set.
                if (IsDisabled)
                    p.ColorFilter = SKColorFilter.CreateBlendMode(AlphaBlending(_maskColor,ColorSvg), SKBlendMode.SrcATop);

                ca.DrawPicture(svg.Picture, ref matrix, p);
            }
        }
    }
}
