/*
 * Fills a SkiaSharp canvas with a two-color linear gradient that runs either top to bottom or left
 * to right. Three bindable properties hold the start color, the end color and the direction. Each
 * change handler invalidates the canvas, which makes the paint handler run again and read the
 * current property values.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.TransparentLayer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentLayer : ByMeContentView
    {
        /// <summary>
        /// The default is white, the same as EndColor, so the layer paints solid white until one of
        /// the colors is set.
        /// </summary>
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(propertyName: "StartColor",
                                     returnType: typeof(Color),
                                     declaringType: typeof(TransparentLayer),
                                     defaultValue: Color.White,
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnStartColorPropertyChanged
                                    );

        public Color StartColor
        {
            set { SetValue(StartColorProperty, value); }
            get { return (Color)GetValue(StartColorProperty); }
        }

        /// <summary>
        /// InvalidateSurface only queues a repaint. The new color is read later in the paint
        /// handler, so newValue is not used here.
        /// </summary>
        static void OnStartColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (TransparentLayer)bindable;
            control.TransparentLayerCanvas.InvalidateSurface();
        }

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(propertyName: "EndColor",
                                     returnType: typeof(Color),
                                     declaringType: typeof(TransparentLayer),
                                     defaultValue: Color.White,
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnEndColorPropertyChanged
                                    );

        public Color EndColor
        {
            set { SetValue(EndColorProperty, value); }
            get { return (Color)GetValue(EndColorProperty); }
        }

        static void OnEndColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (TransparentLayer)bindable;
            control.TransparentLayerCanvas.InvalidateSurface();
        }

        /// <summary>
        /// True ends the gradient at the bottom edge. False ends it at the right edge.
        /// </summary>
        public static readonly BindableProperty VerticalDirectionProperty =
            BindableProperty.Create(propertyName: "VerticalDirection",
                                     returnType: typeof(Boolean),
                                     declaringType: typeof(TransparentLayer),
                                     defaultValue: true,
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnVerticalDirectionPropertyChanged
                                    );

        public Boolean VerticalDirection
        {
            set { SetValue(VerticalDirectionProperty, value); }
            get { return (Boolean)GetValue(VerticalDirectionProperty); }
        }

        static void OnVerticalDirectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (TransparentLayer)bindable;
            control.TransparentLayerCanvas.InvalidateSurface();
        }

        public TransparentLayer()
        {
            InitializeComponent();
        }

        void OnTransparentLayerSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var surface = args.Surface;
            var canvas = surface.Canvas;

            // Clearing with no argument resets the surface to transparent, so a repaint does not
            // draw over the previous frame.
            canvas.Clear();

            var colors = new SKColor[] { StartColor.ToSKColor(), EndColor.ToSKColor() };
            var start = new SKPoint(0, 0);
            // Coordinates come from info and are in surface pixels, not view units. For example,
            // on a 200x100 surface the vertical end point is (0,100) and the horizontal one is
            // (200,0).
            var end = VerticalDirection ? new SKPoint(0, info.Height) : new SKPoint(info.Width, 0);
            // Passing null positions spaces the two colors evenly, placing StartColor at the start
            // point and EndColor at the end point. The tile mode only affects pixels beyond that
            // span.
            var gradient = SKShader.CreateLinearGradient(start, end, colors, null, SKShaderTileMode.Repeat);

            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Fill;
                paint.Shader = gradient;
                paint.IsAntialias = true;
                paint.IsDither = true;
                paint.FilterQuality = SKFilterQuality.High;

                // The rectangle covers exactly the gradient span along the chosen axis, so every
                // pixel gets a gradient color.
                canvas.DrawRect(new SKRect(0, 0, info.Width, info.Height), paint);
            }
        }
    }
}
