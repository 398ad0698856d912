/*
 * Draws a ten-bar signal meter whose bars rise in height from left to right. Bars are lit in the
 * enabled color up to the bar given by Strength divided by ten. Setting Strength repaints only
 * when that tens grade changes, while a size change always repaints, because every bar's position
 * and height is computed from the current surface size.
 */
using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Audio
{
    public class SignalStrength : ByMeSkCanvasView
    {
        private readonly SKColor _disabledColor;

        public static BindableProperty StrengthProperty;

        private static readonly SKColor EnabledColor = UIHelper.Yellow.ToSKColor();
        
        private const int NumColumns = 10;
        private const float MaxHeight = 1f;
        private const float MinHeight = 0.5f;
        private const float RectangleWidthProportion = 0.33f;

        public int Strength
        {
            get => (int) GetValue(StrengthProperty);
            set => SetValue(StrengthProperty, value);
        }

        private static void OnStrengthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var canvas = ((SignalStrength) bindable);
            // Integer division buckets the value by ten: going from 34 to 38 keeps grade 3 and
            // skips the redraw, while going from 34 to 41 moves to grade 4 and repaints.
            var oldGrade = (int) oldValue / NumColumns;
            var newGrade = (int) newValue / NumColumns;
            if (oldGrade != newGrade)
            {
                canvas.InvalidateSurface();
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            var info = e.Info;
            var canvas = e.Surface.Canvas;
            var width = info.Width / (float) NumColumns;
            // Strength 35 gives grade 3, so bars 0 to 3 are lit; grade 0 still lights bar 0, and
            // 100 or more lights all ten.
            var grade = Strength / NumColumns;
            for (var i = 0; i < NumColumns; i++)
            {
                // Heights grow by 0.05 per bar, from half the surface height for bar 0 to 0.95 for
                // bar 9.
                var inc = i * 0.05f;
                DrawBar(i, grade, width, 0.5f + inc, info, canvas);
            }
        }

        private void DrawBar(int index, int enabledColumns, float width, float heightProportion, SKImageInfo info,
            SKCanvas canvas)
        {
            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Fill;
                paint.Color = index <= enabledColumns ? EnabledColor : _disabledColor;
                paint.IsAntialias = true;
                paint.IsDither = true;

                var height = info.Height * heightProportion;
                // Bars are bottom-aligned: the top is the surface height minus the bar height.
                var top = info.Height - height;
                var left = width * (index);
                // Each bar starts at its column's left edge and fills only a third of the column
                // width, leaving the rest as the gap before the next bar.
                canvas.DrawRect(left, top, width * RectangleWidthProportion, height, paint);
            }
        }

        /// <summary>
        /// Registers StrengthProperty and its change callback once, before any instance can read or
        /// set Strength.
        /// </summary>
        static SignalStrength()
        {
            StrengthProperty = BindableProperty.Create(
                propertyName: "Strength",
                returnType: typeof(int),
                declaringType: typeof(SignalStrength),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: OnStrengthPropertyChanged);
        }

        public SignalStrength()
        {
            _disabledColor = UIHelper.IconGrayBackground.ToSKColor();
            SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        { 
            InvalidateSurface();
        }
    }
}
