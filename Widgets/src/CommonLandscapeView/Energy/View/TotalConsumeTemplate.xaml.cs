/*
 * A Xamarin.Forms card that shows a consumption title, a numeric value and a white SVG icon. Each
 * bindable property has a change callback that pushes the new value straight into a child control:
 * the title and value callbacks rewrite label text, and the icon callback invalidates the Skia
 * canvas so it repaints. OnSizeAllocated scales both label fonts from the view's height, with
 * different factors for phones and other devices. The paint handler draws the icon centred and
 * sized from the smaller canvas dimension.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalConsumeTemplate : ByMeContentView
    {
        public static readonly BindableProperty ConsumeTitleProperty =
            BindableProperty.Create  (
                propertyName : "ConsumeTitle",
                returnType   : typeof(string),
                declaringType: typeof(TotalConsumeTemplate),
                defaultValue : "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged   : OnConsumeTitleChanged
            );

        private static void OnConsumeTitleChanged(
            BindableObject bindable, 
            object         oldValue, 
            object         newValue
        ) {
            var chart     = (TotalConsumeTemplate) bindable;
            // Only the text before the first '(' is uppercased and the bracket is put back. For
            // example, "Energy (kWh)" becomes "ENERGY  (kWh)", with two spaces because the first
            // part keeps its trailing space. Text after a second '(' is dropped: "A (b) (c)" gives
            // "A  (b) ". Text without '(' is shown unchanged.
            var splitted  = ((string) newValue).Split('(');
            var text      = (string) newValue;
            if (splitted.Length >= 2) {
                text = $"{splitted[0].ToUpper()} ({splitted[1]}";
            }
            chart.TitleLabel.Text = text;
        }

        
        public string ConsumeTitle {
            get => (string) GetValue(ConsumeTitleProperty);
            set => SetValue(ConsumeTitleProperty, value);
        }

        public static readonly BindableProperty ConsumeValueProperty =
            BindableProperty.Create  (
                propertyName : "ConsumeValue",
                returnType   : typeof(double),
                declaringType: typeof(TotalConsumeTemplate),
                defaultValue : 0.0,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged   : OnConsumeValueChanged
            );

        private static void OnConsumeValueChanged(
            BindableObject bindable, 
            object         oldValue, 
            object         newValue
        ) {
            var chart     = (TotalConsumeTemplate) bindable;
            // Rounds to three decimals and formats with the invariant culture, so the separator is
            // always '.'. For example, 12.34567 is shown as "12.346".
            var rounded   = Math.Round((double) newValue, 3);
            chart.ConsumeLabel.Text = rounded.ToString(
                System.Globalization.CultureInfo.InvariantCulture 
                );
        }

        
        public float ConsumeValue {
            // The property stores a double, so the getter unboxes it as double before narrowing it
            // to float.
            get => (float) (double) GetValue(ConsumeValueProperty);
            set => SetValue(ConsumeValueProperty, value);
        }

        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create  (
                propertyName : "IconSource",
                returnType   : typeof(string),
                declaringType: typeof(TotalConsumeTemplate),
                defaultValue : "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged   : OnIconSourceChanged
            );

        private static void OnIconSourceChanged(
            BindableObject bindable, 
            object         oldValue, 
            object         newValue
        ) {
            var chart      = (TotalConsumeTemplate) bindable;
            
            // Invalidating makes the canvas raise its paint-surface event again, so the icon is
            // redrawn using the current IconSource.
            chart.IconView.InvalidateSurface();
        }
        
        public string IconSource {
            get => (string) GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }
        
        public TotalConsumeTemplate() {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            // Layout can run before the view has a positive size, and sizing fonts then would give
            // zero or negative values. On a phone 100 units high, the value font becomes 28 and
            // the title font 10.
            if (Height > 0 && Width > 0) {
                var consumeLabelScale = UIMeasure.DeviceType == DeviceType.Phone ? 0.28 : 0.4;
                var titleLabelScale = UIMeasure.DeviceType == DeviceType.Phone ? 0.1 : 0.11;
                ConsumeLabel.FontSize = consumeLabelScale * Height;
                TitleLabel.FontSize = titleLabelScale * Height;
            }
        }

        private void OnIconPaintSurface(object sender, SKPaintSurfaceEventArgs args) {
            var info    = args.Info;
            var surface = args.Surface;
            var canvas  = surface.Canvas;
            canvas.Clear();
            // Moves the origin to the centre of the canvas before drawing.
            canvas.Translate(info.Width / 2f, info.Height / 2f);
            using (var paint = new SKPaint()) {
                paint.Style        = SKPaintStyle.Stroke;
                paint.StrokeWidth  = 3;
                paint.StrokeJoin   = SKStrokeJoin.Round;
                paint.IsAntialias  = true;
                paint.IsDither     = true;
                var denom          = UIMeasure.DeviceType == DeviceType.Phone ? 1.3f : 1.4f;
                // The icon size comes from the smaller canvas side. For example, on a phone a
                // 130×200 surface gives 130 / 1.3 = 100, which is passed as the radius.
                var scale      = Math.Min(info.Width, info.Height) / denom;
                paint.Color        = SKColors.White;
                // When IconSource is empty or null, nothing is drawn and the canvas stays cleared.
                if (!string.IsNullOrEmpty(IconSource)) {
                    SkiaUtil.DrawSvg(
                        canvas      : canvas,
                        paint       : paint,
                        svgFileName : IconSource,
                        svgColor    : SKColors.White,
                        radius      : scale,
                        info        : info
                    );
                }
            }
        }
    }
}
