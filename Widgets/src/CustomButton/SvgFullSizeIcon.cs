/*
 * Draws a filled circle with a centred SVG icon over it. A bindable IsRed flag turns the circle to
 * the alarm colour and the icon tint to black, and its change callback redraws the surface. The
 * icon is scaled uniformly so its longer side matches the surface's shorter side. It is then
 * centred by shifting the picture back by half its scaled size and the canvas forward by half the
 * surface.
 */
using System;
using System.IO;
using System.Linq;


using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace Widgets.CustomButton
{
    using System.Runtime.CompilerServices;
    using ByMeLib.Helper;
    using Widgets.SVGs;

    public class SvgFullSizeIcon : SvgButton
    {
        /// <summary>
        /// Binds two-way and defaults to false, so the circle starts grey.
        /// </summary>
        public static BindableProperty IsRedProperty = BindableProperty.Create(
            nameof(IsRed),
            typeof(bool),
            typeof(SvgFullSizeIcon),
            false,
            BindingMode.TwoWay,
         propertyChanged: OnIsRedPropertyChanged);

        static void OnIsRedPropertyChanged(
            BindableObject bindable,
             object oldvalue,
            object newvalue)
        {
            // A null value is ignored and triggers no redraw.
            if (newvalue == null)
                return;
            var svgFullSizeIcon = (SvgFullSizeIcon)bindable;
            svgFullSizeIcon.IsRed = (bool)newvalue;
            svgFullSizeIcon.InvalidateSurface();
        }

        public bool IsRed
        {
            get { return (bool)GetValue(IsRedProperty); }
            set { SetValue(IsRedProperty, value); }
        }

        public override void SvgButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas ca = e.Surface.Canvas;
            ca.Clear(SKColors.Transparent);

            // Nền tròn
            using (var p = new SKPaint
            {
                IsStroke = false,
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                Color = IsRed ? UIHelper.IconAlarmRed.ToSKColor() : UIHelper.IconGrayBackground.ToSKColor()
            })
            {
                // Half the shorter side, so the circle touches the shorter edges; a 200x100
                // surface gives radius 50 centred at (100, 50).
                var radius = Math.Min(e.Info.Width, e.Info.Height) / 2f;
                ca.DrawCircle(e.Info.Width / 2f, e.Info.Height / 2f, radius, p);
            }

            // SVG icon chính
            using (SKPaint p = new SKPaint())
            {
                var svg = SvgLoader.Instance.Load(Image);
                // The circle is already drawn, so a missing picture still leaves the background
                // visible.
                if (svg == null)
                    return;

                
                // Update color if needed
                if (!ColorFilterDisabled)
                    p.ColorFilter = SKColorFilter.CreateBlendMode(IsRed ?  Color.Black.ToSKColor() : ColorSvg, SKBlendMode.SrcATop);

                var position = Math.Min(e.Info.Width, e.Info.Height);
                var maxDim = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                // A 100-pixel shorter side and a 40x20 picture give scale 2.5, so the picture is
                // drawn at 100x50.
                float scaleValue = position/ maxDim;
                var matrix = SKMatrix.CreateScale(scaleValue, scaleValue);

                // Dịch tâm
                matrix.TransX = -scaleValue * svg.Picture.CullRect.Width / 2;
                // In that example the offsets are -50 and -25; with the canvas translation below,
                // the picture's centre lands on the surface's centre.
                matrix.TransY = -scaleValue * svg.Picture.CullRect.Height / 2;

                ca.Translate(e.Info.Width / 2f, e.Info.Height / 2f); // tâm hóa
                ca.DrawPicture(svg.Picture, ref matrix, p);
            }
        }
    }
}
