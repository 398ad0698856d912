using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.CustomButton;
using Widgets.SVGs;

namespace Widgets.Media.View.Svg
{
    /// <summary>
    /// SVG button whose icon sits in the bottom-left corner of its area (top bar close button); it
    /// raises a plain Clicked.
    /// </summary>
    public class LeftBottomSvgButton : SvgButton
    {
        public new event EventHandler Clicked;

        public LeftBottomSvgButton()
        {
            base.Clicked += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
        }

        public override void SvgButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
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
                matrix.TransY = e.Info.Height - ratio * bounds.Height;
                canvas.DrawPicture(svg.Picture, ref matrix, paint);
            }
        }
    }
}
