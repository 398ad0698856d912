/*
 * Shows one reading as a horizontal bar on a ten-unit scale, with a value caption above the bar
 * and a title below it. The constructor builds the whole layout in code and sizes its rows and
 * fonts by device type. Two stacked Skia canvases do the drawing: a fixed striped background, and
 * a bar canvas on top that is repainted whenever Value or FullScale changes. ValueText and
 * WidgetTitle write straight into their labels from their property-changed callbacks, so the
 * labels never read the properties back.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Helper;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineWidget
    {
        /// <summary>
        /// The default of -1 is below zero, so OnBarPaintSurface draws no bar until a non-negative
        /// Value arrives.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value),
            typeof(double),
            typeof(LineWidget),
            -1.0,
            BindingMode.TwoWay,
            propertyChanged: OnValueChanged);

        readonly Label _titleLabel;
        readonly Label _valueLabel;
        /// <summary>
        /// Only this canvas is invalidated on data changes, so the striped background behind it is
        /// painted only when its own surface needs it.
        /// </summary>
        readonly ByMeSkCanvasView _barPaint;

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Repaints the bar on every Value change, including the change that
        /// FullScalePropertyChanged makes itself.
        /// </summary>
        static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var widget = (LineWidget)bindable;
            widget._barPaint.InvalidateSurface();
        }

        public static readonly BindableProperty ValueTextProperty = BindableProperty.Create(
            nameof(ValueText),
            typeof(string),
            typeof(LineWidget), string.Empty,
            BindingMode.TwoWay,
            propertyChanged: ValueTextPropertyChanged);

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }

        static void ValueTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var widget = (LineWidget)bindable;
            // The label takes the new text directly; nothing formats or checks it here.
            widget._valueLabel.Text = (string)newValue;
        }

        public static readonly BindableProperty FullScaleProperty = BindableProperty.Create(
            nameof(FullScale),
            typeof(double),
            typeof(LineWidget),
            10.0,
            BindingMode.TwoWay,
            propertyChanged: FullScalePropertyChanged);

        public double FullScale
        {
            get => (double)GetValue(FullScaleProperty);
            set => SetValue(FullScaleProperty, value);
        }

        /// <summary>
        /// Rescales the current Value as Value * 10 / newFullScale, so it is applied to whatever
        /// Value holds at that moment. For example, Value 5 with FullScale set to 20 becomes 2.5. A
        /// FullScale of 0 makes a positive Value infinite, which fills the whole bar, and turns a
        /// Value of 0 into NaN, which draws no bar.
        /// </summary>
        static void FullScalePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LineWidget widget = (LineWidget)bindable;
            // Assigning Value fires OnValueChanged, so the surface is invalidated there and again
            // on the next line.
            widget.Value = widget.Value * 10 / (double)newValue;
            widget._barPaint.InvalidateSurface();
        }

        public static readonly BindableProperty WidgetTitleProperty = BindableProperty.Create(
            propertyName: nameof(WidgetTitle),
            typeof(string),
            typeof(LineWidget),
            string.Empty,
            BindingMode.TwoWay,
            propertyChanged: OnWidgetTitlePropertyChanged);

        public string WidgetTitle
        {
            get => (string)GetValue(WidgetTitleProperty);
            set => SetValue(WidgetTitleProperty, value);
        }

        static void OnWidgetTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var widget = (LineWidget)bindable;
            // The null-conditional leaves a null title as null instead of throwing; any other
            // title is shown upper-cased.
            widget._titleLabel.Text = ((string)newValue)?.ToUpper();
        }

        /// <summary>
        /// There is no property-changed callback here, so a new Category only changes the bar
        /// colour at the next repaint caused by Value or FullScale.
        /// </summary>
        public static BindableProperty CategoryProperty = BindableProperty.Create(
          propertyName: nameof(Category),
          returnType: typeof(LineWidgetCategory),
          declaringType: typeof(LineWidget),
          LineWidgetCategory.Consumo,
          BindingMode.TwoWay);

        public LineWidgetCategory Category
        {
            get => (LineWidgetCategory)GetValue(CategoryProperty);
            set => SetValue(CategoryProperty, value);
        }

        /// <summary>
        /// These are plain CLR properties, not bindable, and nothing in this class reads them.
        /// </summary>
        public int WidgetId { get; set; }
        public int Indice { get; set; }

        public LineWidget()
        {
            InitializeComponent();
            // These are star weights for the five rows and three chart columns, so only their
            // ratios matter. On the default layout the two spacer rows are weighted 0 and
            // collapse: 0.21 for the value, 0.44 for the chart and 0.35 for the title.
            double valeuLabelHeightMultiplier = 0.21;
            double space1Multiplier = 0.0;
            double graficHeightMultiplier = 0.44;
            double labelSpace = 0;
            double titleLabelHeightMultiplier = 0.35;
            double chartSpaceMultiplier = 0.07;
            double chartMultiplier = 0.86;
            double valueMicroFontSize = UIMeasure.MicroFontSize_Default;
            double titleMicroFontSize = UIMeasure.MicroFontSize_Default;

            // Tablets get non-zero spacer rows and a taller chart row. The Tablet10 and Tablet11
            // weights sum to exactly 1.0, while the Tablet8 weights sum to 1.004, which only
            // shifts the ratios slightly.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.Tablet8:
                    valeuLabelHeightMultiplier = 0.174;
                    space1Multiplier = 0.084;
                    graficHeightMultiplier = 0.48;
                    labelSpace = 0.092;
                    titleLabelHeightMultiplier = 0.174;
                    // Tablet8 alone shrinks both fonts, by two points below the default micro
                    // size.
                    valueMicroFontSize -= 2;
                    titleMicroFontSize -= 2;
                    break;
                case DeviceType.Tablet10:
                case DeviceType.Tablet11:
                    valeuLabelHeightMultiplier = 0.16;
                    space1Multiplier = 0.084;
                    graficHeightMultiplier = 0.504;
                    labelSpace = 0.092;
                    titleLabelHeightMultiplier = 0.16;
                    break;
                default: break;
            }

            Grid widgetGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };

            // The rows from top to bottom are: value label, spacer, chart, spacer, title. The
            // Children.Add calls below place the views by these row indices.
            widgetGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(valeuLabelHeightMultiplier, GridUnitType.Star) });
            widgetGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(space1Multiplier, GridUnitType.Star) });
            widgetGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(graficHeightMultiplier, GridUnitType.Star) });
            widgetGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(labelSpace, GridUnitType.Star) });
            widgetGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(titleLabelHeightMultiplier, GridUnitType.Star) });

            _valueLabel = new Label
            {
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = valueMicroFontSize
            };

            widgetGrid.Children.Add(_valueLabel, 0, 0);

            Grid chartGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };

            // Side margins of 0.07 each leave the middle column with 0.86 / 1.0, or 86% of the
            // width, for the chart.
            chartGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(chartSpaceMultiplier, GridUnitType.Star) });
            chartGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(chartMultiplier, GridUnitType.Star) });
            chartGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(chartSpaceMultiplier, GridUnitType.Star) });

            widgetGrid.Children.Add(chartGrid, 0, 2);

            AbsoluteLayout paintAbolutLayout = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            ByMeSkCanvasView backgroundPaint = new ByMeSkCanvasView();
            backgroundPaint.PaintSurface += OnBackgroundPaintSurface;

            // Proportional bounds of (0, 0, 1, 1) with AbsoluteLayoutFlags.All make both canvases
            // fill the layout exactly. Because the bar canvas is added second, it draws on top of
            // the stripes.
            AbsoluteLayout.SetLayoutBounds(backgroundPaint, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(backgroundPaint, AbsoluteLayoutFlags.All);

            paintAbolutLayout.Children.Add(backgroundPaint);

            _barPaint = new ByMeSkCanvasView();
            _barPaint.PaintSurface += OnBarPaintSurface;

            AbsoluteLayout.SetLayoutBounds(_barPaint, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_barPaint, AbsoluteLayoutFlags.All);

            paintAbolutLayout.Children.Add(_barPaint);

            chartGrid.Children.Add(paintAbolutLayout, 1, 0);

            _titleLabel = new Label
            {
                TextColor = UIHelper.TextGray,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = titleMicroFontSize,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            widgetGrid.Children.Add(_titleLabel, 0, 4);

            this.Content = widgetGrid;
        }

        void OnBackgroundPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var paintSurface = args.Surface;
            var canvas = paintSurface.Canvas;

            // Clear() with no colour leaves the surface transparent before the stripes are drawn.
            canvas.Clear();

            using (var paint = new SkiaSharp.SKPaint())
            {
                paint.IsAntialias = true;
                paint.IsDither = true;
                paint.Style = SkiaSharp.SKPaintStyle.Fill;

                // Integer division splits the width into ten equal stripes, one per unit of the
                // ten-unit scale. Any remainder stays unpainted at the right edge: a width of 205
                // px gives 20 px stripes covering 200 px and a 5 px blank strip.
                int space = info.Width / 10;
                int left = 0;
                int right = space;

                for (int i = 0; i < 10; i++)
                {
                    // Even-indexed stripes use the lighter grey, so the ten stripes alternate
                    // light and dark starting from the left.
                    paint.Color = SkiaSharp.SKColor.Parse(i % 2 == 0 ? "#414141" : "#313131");
                    SkiaSharp.SKRect rect = new SkiaSharp.SKRect(left, 0, right, info.Height);
                    canvas.DrawRect(rect, paint);

                    left += space;
                    right += space;
                }
            }
        }

        void OnBarPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var paintSurface = args.Surface;
            var canvas = paintSurface.Canvas;

            // Clearing to transparent lets the striped background show wherever no bar is drawn.
            canvas.Clear();

            using (var paint = new SkiaSharp.SKPaint())
            {
                paint.IsAntialias = true;
                paint.IsDither = true;
                paint.Style = SkiaSharp.SKPaintStyle.Fill;
                // This compares the enum's underlying integer: value 0 paints the bar yellow and
                // any other category paints it blue.
                paint.Color = ((int)this.Category == 0) ? UIHelper.Yellow.ToSKColor() : SkiaSharp.SKColor.Parse("#227ee8");
                // Values above 10 are clamped so the bar can never be wider than the canvas.
                double scaleValue = this.Value > 10 ? 10 : this.Value;

                // Negative values, including the -1 default, skip drawing and leave the canvas
                // empty. NaN also fails this test.
                if (scaleValue >= 0)
                {
                    // The bar width is proportional to the value out of 10. For example, Value 4
                    // on an 800 px surface gives a bar 320 px wide, drawn from the left edge over
                    // the full height.
                    float width = (float)(scaleValue * info.Width) / 10;
                    SkiaSharp.SKRect firstBarRect = new SkiaSharp.SKRect(
                        left: 0,
                        top: 0,
                        right: width,
                        bottom: info.Height);
                    canvas.DrawRect(firstBarRect, paint);
                }
            }
        }
    }
}
