
/*
 * Paints the button's SVG stretched over the whole surface. Width and height are scaled
 * separately, so the picture's aspect ratio is not kept.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace Widgets.CustomButton
{
    using Widgets.SVGs;

    public class SvgFullSize : SvgButton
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

                // Unless filtering is off, SrcATop blending recolours each drawn pixel to ColorSvg
                // and keeps the picture's own alpha.
                if (!ColorFilterDisabled)
                    p.ColorFilter = SKColorFilter.CreateBlendMode(ColorSvg, SKBlendMode.SrcATop);

                var bounds = svg.Picture.CullRect;

                // Pixel size divided by picture size gives a float ratio for each axis; a 200x100
                // surface and a 50x50 picture give 4 and 2.
                var xRatio = e.Info.Width / bounds.Width;
                var yRatio = e.Info.Height / bounds.Height;


                var matrix = SKMatrix.CreateScale(xRatio, yRatio);

                // The paint is passed here, so the colour filter set above applies to
                // this draw.
                ca.DrawPicture(svg.Picture, ref matrix, p);
            }
        }
    }
}
