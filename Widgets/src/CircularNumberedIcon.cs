/*
 * Draws a circular outline with an integer centred inside it on a Skia canvas. Setting Number
 * invalidates the surface, so the icon repaints with the new value. IsEnergyLimitation has no
 * change callback, so changing it alone does not trigger a redraw. The circle radius, stroke
 * colour, text size and vertical text offset all depend on that flag, on whether the device type
 * is mobile, and on the runtime platform.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets
{
    public class CircularNumberedIcon : ByMeSkCanvasView
    {
        public int Number
        {
            set { SetValue(NumberProperty, value); }
            get { return (int)GetValue(NumberProperty); }
        }

        /// <summary>
        /// Casts without a check, because the property is registered on this type only.
        /// </summary>
        static void NumberPropertyChanged(BindableObject bindable, Object oldvalue, Object newvalue)
        {
            var carouselItem = (CircularNumberedIcon)bindable;
            carouselItem.InvalidateSurface();
        }
        
        public static BindableProperty NumberProperty =
            BindableProperty.Create("Number", typeof(int), typeof(CircularNumberedIcon), 0, propertyChanged: NumberPropertyChanged);
        
        
        public bool IsEnergyLimitation
        {
            get { return (bool)GetValue(IsEnergyLimitationProperty); }
            set { SetValue(IsEnergyLimitationProperty, value); }
        }
        
        /// <summary>
        /// Registered without a propertyChanged callback, unlike NumberProperty.
        /// </summary>
        public static readonly BindableProperty IsEnergyLimitationProperty =
            BindableProperty.Create("IsEnergyLimitation", typeof(bool),
                typeof(CircularNumberedIcon), false);

        public bool IsMobile => UIMeasure.DeviceType == DeviceType.mobile;

        
        public CircularNumberedIcon()
        {
            this.PaintSurface += OnPaintSurface;
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;
            
            // Moves the origin to the centre, so the circle and the text below are drawn around
            // (0,0).
            canvas.Translate(info.Width / 2f, info.Height / 2f);
            canvas.Clear();

            var lowestSide = Math.Min(info.Width, info.Height);
            
            
            var factor = Device.RuntimePlatform == Device.iOS
                ? 3
                : 3.5f;
            
            var energyFactor = IsEnergyLimitation && IsMobile
                ? 2.5f
                : 3.5f;
            
            // The radius divides the shorter side by a factor. For a 300x200 surface, lowestSide
            // is 200. With energy limitation on a mobile device the radius is 200/2.5 = 80. With
            // energy limitation on another device type it is 200/3.5 ≈ 57. Without energy
            // limitation and not mobile, it is 200/3 ≈ 66.7 on iOS and 200/3.5 ≈ 57 elsewhere.
            var r = (IsEnergyLimitation || IsMobile) ? (float)lowestSide / energyFactor : lowestSide / factor;

            // Text size is LargeFontSize_Default scaled by 1.35 (energy limitation on mobile), 1
            // (energy limitation on tablet) or 1.15 (all other cases). The result is divided by
            // ScaleValue and truncated to an int.
            var paintStroke = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2,
                Color = IsEnergyLimitation
                    ? SKColors.White
                    : UIHelper.LightGray.ToSKColor(),
                TextAlign = SKTextAlign.Center,
                TextSize =             
                    (int)(UIMeasure.LargeFontSize_Default * (IsEnergyLimitation && IsMobile
                        ? 1.35
                        : IsEnergyLimitation && UIMeasure.DeviceType == DeviceType.Tablet ?  1 : 1.15) / UIMeasure.ScaleValue),
                IsDither = true,
                IsAntialias = true
            };

            try
            {
                canvas.DrawCircle(0, 0, r, paintStroke);

                // The same paint is reused for the number, switched to a white fill after the
                // outline has been drawn.
                paintStroke.Style = SKPaintStyle.Fill;
                paintStroke.Color = SKColors.White;

                // Offsets the baseline downward so the digits sit visually centred. For a shorter
                // side of 200 the offset is about 36.4 on mobile and 25 otherwise.
                var yCorrection = IsMobile
                    ? lowestSide / 5.5f
                    : lowestSide / 8;
                
                canvas.DrawText(this.Number.ToString(), 0 - paintStroke.StrokeWidth / 2, yCorrection,
                    paintStroke); //Text centering compensation caused by the border.

            }
            finally
            {
                // Runs even if drawing throws, so the paint is disposed on every paint pass.
                paintStroke?.Dispose();
            }
        }
    }
}
