/*
 * Draws a horizontal stacked bar chart on two SkiaSharp surfaces: UpperBar holds the title, the
 * second title and the bound labels, and EfficencyBar holds the axis, striped background, tick
 * labels, one gradient bar per StackChartLine, an optional sum bar, the bound lines and the origin
 * separator. Each bindable property change invalidates one or both surfaces. OnPaintSurface
 * recomputes the shared layout fields (margins, padding, stroke width, unit size, tick step) and
 * then invalidates UpperBar, which reuses them in OnUpperPaintSurface. The header paint sets
 * DrawBoundsInBar, and that flag decides whether the lower paint puts bound labels inside the
 * bars. When a legend overflows the plot, the lower paint widens EndValue and recomputes
 * IntervalValue, which starts a delayed repaint.
 */
using Widgets.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using Swordfish.NET.General;
using SkiaSharp.HarfBuzz;
using ByMeLib;
using System.Collections.Specialized;

namespace Widgets.CommonLandscapeView.Energy.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StackLineChart : ByMeContentView, IStackLineChart
    {
        #region Private Consts
        /// <summary>
        /// Font sizes are fractions of the canvas height. For a 200-pixel-high lower canvas this
        /// gives axis text 13, value text 32 and legend text 16. The title fraction applies to the
        /// header canvas height.
        /// </summary>
        private static readonly decimal AxisFontSizePercentage = (decimal)0.065;
        private static readonly decimal ValueFontSizePercentage = (decimal)0.16;
        private static readonly decimal TitleFontSizePercentage = (decimal)0.35;
        private static readonly decimal LegendValueFontSizePercentage = (decimal)0.08;
        /// <summary>
        /// Stroke width is a fraction of the canvas width, so a 1000-pixel-wide canvas gives a
        /// 1-pixel stroke. Many offsets below are multiples of it.
        /// </summary>
        private static readonly decimal StrokeWidthPercentage = (decimal)0.001;
        /// <summary>
        /// Gray is used for titles, bound titles and for tick labels that are not highlighted.
        /// </summary>
        private const string GrayColor = "#939191";
        /// <summary>
        /// Fills the alternating stripes drawn over the plot area.
        /// </summary>
        private readonly SKColor _firstBackGroundColor = new SKColor(46, 46, 46);
        /// <summary>
        /// Fills the whole plot area under the stripes.
        /// </summary>
        private readonly SKColor _secondBackGroundColor = new SKColor(60, 60, 60);
        #endregion

        #region Private Members
        /// <summary>
        /// The layout fields below are recomputed at the start of each lower paint. The header
        /// paint reads the values left by the most recent lower paint.
        /// </summary>
        private decimal _axisFontSize;
        private decimal _titleFontSize;
        private decimal _valueFontSize;
        private decimal _legendValueFontSize;
        /// <summary>
        /// True when the tick step has no fractional part. It switches stripe width and stripe
        /// spacing, and the tick label coloring.
        /// </summary>
        private bool _isIntIncrementalDelta;
        private decimal _strokeWidth;
        private float _marginBounds;
        private decimal _margin;
        /// <summary>
        /// Extra bottom margin, equal to _margin on the MTS_1080p device type and 0 on any other.
        /// </summary>
        private decimal _marginMTS4;
        private decimal _canvasPadding;
        /// <summary>
        /// Width in pixels of one axis interval.
        /// </summary>
        private decimal _unitSize;
        /// <summary>
        /// Length of each tick mark below the axis, a quarter of the axis font size.
        /// </summary>
        private decimal _xValuePickerLenght;
        /// <summary>
        /// Data units between two tick labels.
        /// </summary>
        private decimal _incrementalDelta;
        /// <summary>
        /// Holds the number of entries already recorded at the y of the legend being placed outside
        /// a positive bar.
        /// </summary>
        private int _externalValueColumnForPositiveValue;
        /// <summary>
        /// Column counter for legends placed outside bars that grow leftward. It is reset to 1 on
        /// each lower paint.
        /// </summary>
        private int _externalValueColumnForNegativeValue = 1;
        /// <summary>
        /// Recorded padding read back for the y currently being placed.
        /// </summary>
        private float _totalPaddingTextLegends;
        /// <summary>
        /// Holds (y, padding) pairs for legends drawn outside positive bars. It is cleared before
        /// the bars of each paint are drawn.
        /// </summary>
        private readonly List<(float, float)> _valueLegendYAndPadding = new List<(float, float)>();

        /// <summary>
        /// Paint shared by every DrawBounds call in one lower paint. It is recreated each paint
        /// with the header's title font size.
        /// </summary>
        private SKPaint _boundsPaint;

        /// <summary>
        /// True when the value range crosses zero, so the origin line is drawn.
        /// </summary>
        private bool _drawOriginSeparator;

        #endregion

        #region Bindable Properties
        /// <summary>
        /// Lower bound of the axis. A change repaints both surfaces unconditionally.
        /// </summary>
        public static readonly BindableProperty StartValueProperty =
            BindableProperty.Create(nameof(StartValue),
                typeof(decimal),
                typeof(StackLineChart),
                default(decimal),
                BindingMode.TwoWay,
                propertyChanged: OnStartValueChanged);
        private static void OnStartValueChanged(BindableObject bindable, object oldValue, object newValue)
            => ((StackLineChart)bindable).InvalidateChart();
        /// <summary>
        /// Gets or sets the start value of the axis.
        /// </summary>
        /// <value>The start value.</value>
        public decimal StartValue
        {
            get => (decimal)GetValue(StartValueProperty);
            // Negative values are rounded to a whole number before storing, so -2.6 becomes -3.
            // Positive values are stored unchanged.
            set => SetValue(StartValueProperty, value < 0 ? decimal.Round(value, 0) : value);
        }

        /// <summary>
        /// Upper bound of the axis.
        /// </summary>
        public static readonly BindableProperty EndValueProperty =
            BindableProperty.Create(nameof(EndValue),
                typeof(decimal),
                typeof(StackLineChart),
                default(decimal),
                BindingMode.TwoWay,
                propertyChanged: OnEndValueChanged);
        /// <summary>
        /// The repaint is skipped while canInvalidate is false, which lets the legend overflow code
        /// change EndValue without an immediate redraw.
        /// </summary>
        private static void OnEndValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var current = (StackLineChart)bindable;
            if (current.canInvalidate)
                current.InvalidateChart();
        }
        /// <summary>
        /// Gets or sets the end value of the axis.
        /// </summary>
        /// <value>The end value.</value>
        public decimal EndValue
        {
            get => (decimal)GetValue(EndValueProperty);
            set => SetValue(EndValueProperty, value);
        }

        /// <summary>
        /// Number of axis intervals. It may be fractional, and the default of 1 keeps the unit-size
        /// division defined until a value is bound.
        /// </summary>
        public static readonly BindableProperty IntervalValueProperty =
            BindableProperty.Create(nameof(IntervalValue),
                typeof(decimal),
                typeof(StackLineChart),
                defaultValue: 1m,
                propertyChanged: OnIntervalValueChanged,
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Runs as async void and waits 50 ms, resuming on the captured context, before repainting.
        /// The delay applies only when canInvalidate is true.
        /// </summary>
        private static async void OnIntervalValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var current = (StackLineChart)bindable;
            if (current.canInvalidate)
            {
                await Task.Delay(50)
                    .ConfigureAwait(true);

                current.InvalidateChart();
            }
        }
        /// <summary>
        /// Gets or sets the number of intervals of the axis.
        /// </summary>
        /// <value>The interval count.</value>
        public decimal IntervalValue
        {
            get => (decimal)GetValue(IntervalValueProperty);
            set => SetValue(IntervalValueProperty, value);
        }

        /// <summary>
        /// The collection of stacked segments, one bar each.
        /// </summary>
        public static readonly BindableProperty ValuesProperty =
            BindableProperty.Create(
                nameof(Values),
                typeof(ObservableCollection<StackChartLine>),
                typeof(StackLineChart),
                defaultValue: new ObservableCollection<StackChartLine>(),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnValuesChanged);

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so that
        /// edits to the collection contents also repaint.
        /// </summary>
        private static void OnValuesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var currentControl = (StackLineChart)bindable;

            if (oldValue is ObservableCollection<StackChartLine> oldValues)
                oldValues.CollectionChanged -= currentControl.OnValuesChanged;
            currentControl.Values = (ObservableCollection<StackChartLine>)newValue;
            currentControl.Values.CollectionChanged += currentControl.OnValuesChanged;
        }

        /// <summary>
        /// Any add, remove, replace or reset in the bound collection repaints both surfaces.
        /// </summary>
        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpperBar.InvalidateSurface();
            this.EfficencyBar.InvalidateSurface();
        }
        /// <summary>
        /// Gets or sets the stacked values.
        /// </summary>
        /// <value>The values.</value>
        public ObservableCollection<StackChartLine> Values
        {
            get => (ObservableCollection<StackChartLine>)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        /// <summary>
        /// Marker values that are drawn as vertical lines, with their title and value shown either
        /// in the header or inside the bars.
        /// </summary>
        public static BindableProperty BoundsProperty = BindableProperty.Create(
            propertyName: nameof(Bounds),
            returnType: typeof(IList<Bound>),
            propertyChanged: OnBoundsPropertyChanged,
            declaringType: typeof(StackLineChart),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: null);

        /// <summary>
        /// Both surfaces depend on bounds: the header for label placement and the lower canvas for
        /// the lines.
        /// </summary>
        private static void OnBoundsPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var current = (StackLineChart)bindable;
            current.UpperBar.InvalidateSurface();
            current.EfficencyBar.InvalidateSurface();
        }
        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        /// <value>The bounds.</value>
        public IList<Bound> Bounds
        {
            get => (IList<Bound>)GetValue(BoundsProperty);
            set => SetValue(BoundsProperty, value);
        }

        /// <summary>
        /// Set by the header paint when the title would overlap the bound labels. A change repaints
        /// only the lower canvas, which then draws the labels itself.
        /// </summary>
        private static BindableProperty DrawBoundsInBarProperty =
            BindableProperty.Create(nameof(DrawBoundsInBar), typeof(bool), typeof(bool), default(bool),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnDrawBoundsInBarPropertyChanged);

        private static void OnDrawBoundsInBarPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var current = (StackLineChart)bindable;
            current.EfficencyBar.InvalidateSurface();
        }

        private bool DrawBoundsInBar
        {
            get => (bool)GetValue(DrawBoundsInBarProperty);
            set => SetValue(DrawBoundsInBarProperty, value);
        }

        /// <summary>
        /// Header title. Text before the first '(' is drawn upper-cased.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title),
                typeof(string),
                typeof(StackLineChart),
                "Chart: ",
                BindingMode.TwoWay,
                propertyChanged: OnTitleChanged);
        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((StackLineChart)bindable).InvalidateChart();
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Drawn at the zero position in the header only when StartValue is below 0 and EndValue is
        /// above 1.
        /// </summary>
        public static readonly BindableProperty SecondTitleProperty =
            BindableProperty.Create(nameof(SecondTitle),
                typeof(string),
                typeof(StackLineChart),
                "Chart: ",
                BindingMode.TwoWay,
                propertyChanged: OnSecondTitleChanged);
        private static void OnSecondTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var chart = (StackLineChart)bindable;
            chart.UpperBar.InvalidateSurface();
            chart.EfficencyBar.InvalidateSurface();
        }
        /// <summary>
        /// Gets or sets the second title.
        /// </summary>
        /// <value>The second title.</value>
        public string SecondTitle
        {
            get => (string)GetValue(SecondTitleProperty);
            set => SetValue(SecondTitleProperty, value);
        }

        /// <summary>
        /// When true, the lower canvas gets a sum bar in the upper part and the individual bars in
        /// the lower part.
        /// </summary>
        public static readonly BindableProperty ShowSummBarProperty =
            BindableProperty.Create(nameof(ShowSummBar),
                typeof(bool),
                typeof(StackLineChart),
                false,
                BindingMode.TwoWay,
                propertyChanged: OnShowSummBarChanged);

        private static void OnShowSummBarChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var chart = (StackLineChart)bindable;
            chart.UpperBar.InvalidateSurface();
            chart.EfficencyBar.InvalidateSurface();
        }

        public bool ShowSummBar
        {
            get => (bool)GetValue(ShowSummBarProperty);
            set => SetValue(ShowSummBarProperty, value);
        }

        #endregion

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StackLineChart"/> class.
        /// </summary>
        public StackLineChart()
        {
            // Builds the XAML-declared children, including the UpperBar and EfficencyBar surfaces
            // used by the paint handlers.
            InitializeComponent();
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles the PaintSurface event of the View control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event args.</param>
        void OnUpperPaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args)
        {
            // Paints the header. It uses _canvasPadding, _margin and _strokeWidth from the last
            // lower paint, so on the very first pass those are still zero.
            SKSurface surface = args.Surface;
            SKImageInfo info = args.Info;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            // On MTS devices the title size is a fixed constant divided by the scale value.
            // Otherwise it is 35% of the header height, so a 40-pixel header gives 14.
            _titleFontSize = ByMeLib.Constants.UIMeasure.DeviceType.IsMts() ? (decimal)(ByMeLib.Constants.UIMeasure.MicroFontSize_Default / ByMeLib.Constants.UIMeasure.ScaleValue) : ((decimal)info.Height) * TitleFontSizePercentage;
            decimal intervalValue = IntervalValue;
            // Recomputed from this surface's width but with the lower canvas margins, so the bound
            // positions match the bars only when both surfaces have the same width.
            _unitSize = (((decimal)info.Width) - (_canvasPadding + _margin) * 2) / intervalValue;
            SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColor.Parse(GrayColor),
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_titleFontSize,
                TextAlign = SKTextAlign.Left
            };
            float totalBoundTextSize = 0f;
            var title = Title;
            // "Energy (kWh)" becomes "ENERGY (kWh)". Without a '(' the index [1] throws and the
            // catch keeps the title as it is. Text after a second '(' is not carried over.
            try
            {
                title = Title.Split('(')[0].ToUpper() + " (" + Title.Split('(')[1];
            }
            catch { }

            // The typeface is matched against the title's characters so that shaped text renders
            // them.
            paint.Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(title);
            // The baseline sits one font size down, so the text hangs from the top edge.
            canvas.DrawShapedText(title, new SKPoint((float)_strokeWidth, (float)_titleFontSize), paint);
            // Right edge of the title. Bound labels must start past it to stay in the header.
            totalBoundTextSize = (float)_strokeWidth + paint.MeasureTextShaped(title);
            if (StartValue < 0 && EndValue > 1)
            {
                // With a second title present, its right edge becomes the limit that the bound
                // labels are checked against.
                totalBoundTextSize = DrawSecondTitle(canvas);
            }
            paint.TextAlign = SKTextAlign.Center;
            if (Bounds?.Any() == true)
            {
                // OrderBy ascending with FirstOrDefault yields the lowest bound value.
                var boundsMaxValue = Bounds.OrderBy(x => x.Value).FirstOrDefault()?.Value;
                // Offset of that bound from the plot's left edge, without margin or padding. For
                // example, Start 0, End 100, unit 94.8 and 10 intervals put a bound of 25 at 0.25
                // × 948 = 237.
                var xXxx = ((boundsMaxValue - StartValue) / (EndValue - StartValue)) * _unitSize * intervalValue;
                var xx = (float)xXxx;
                // The first header label is right-aligned, so its title width is subtracted to get
                // where the text starts.
                if (xx > 0)
                {
                    var firstBound = Bounds.OrderBy(x => x.Value)
                    .FirstOrDefault();
                    if (firstBound != null)
                        xx -= paint.MeasureTextShaped(firstBound.BoundTitle);
                }
                // If the title reaches past that start, the labels move into the lower canvas.
                // Setting the flag repaints that canvas through its change handler.
                DrawBoundsInBar = totalBoundTextSize > xx;
                if (!DrawBoundsInBar)
                {
                    DrawBoundsValueOutsideBar(paint, 0, canvas);
                }
            }
        }

        /// <summary>
        /// Draws bound titles and values in the header, in ascending value order, and skips bounds
        /// of zero or below. Even-numbered labels are right-aligned two strokes left of the line
        /// and odd ones left-aligned two strokes right of it, so neighbours point away from each
        /// other.
        /// </summary>
        private void DrawBoundsValueOutsideBar(SKPaint paint, int count, SKCanvas canvas)
        {
            foreach (var bound in Bounds.OrderBy(x => x.Value).ToList())
            {
                if (bound.Value > 0)
                {
                    paint.TextAlign = count % 2 == 0 ? SKTextAlign.Right : SKTextAlign.Left;
                    // How much to move the point {x, y} values
                    var addon = count % 2 == 0 ? -(_strokeWidth * 2) : _strokeWidth * 2;
                    // Same value-to-pixel mapping as the bars, including the left margin and
                    // padding.
                    var boundX = ((bound.Value - StartValue) / (EndValue - StartValue)) * (_unitSize * IntervalValue) + _margin + _canvasPadding;
                    var boundTitle = bound.BoundTitle.ToUpper();
                    var titleX = (float)(addon + boundX);
                    canvas.DrawShapedText(boundTitle, new SKPoint(titleX, (float)_titleFontSize), paint);

                    paint.Color = SKColors.White;
                    // Rounded to 2 decimals. G29 drops trailing zeros, so 12.50 prints as "12.5".
                    var boundText = decimal.Round(bound.ValueText, 2).ToString("G29");
                    var valueX = (float)(addon + boundX);
                    canvas.DrawShapedText(boundText,
                        new SKPoint(valueX, (float)(_titleFontSize + _titleFontSize + (decimal)0.1 * _titleFontSize)), paint);
                    // Restores gray so the next bound title is not drawn white.
                    paint.Color = SKColor.Parse(GrayColor);

                    count++;
                }
            }
        }

        /// <summary>
        /// Draws the second title starting at the zero position and returns its right edge.
        /// </summary>
        private float DrawSecondTitle(SKCanvas canvas)
        {
            // Zero's offset from the plot's left edge. Start -50, End 150, unit 94.8 and 10
            // intervals give (50 / 200) × 948 = 237.
            var x = ((0 - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue;
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColor.Parse(GrayColor),
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_titleFontSize,
                TextAlign = SKTextAlign.Left
            };
            var secondTitle = SecondTitle;
            try
            {
                // Same upper-casing rule as the main title. Without a '(' the text is kept as it
                // is.
                secondTitle = SecondTitle.Split('(')[0].ToUpper() + " (" + SecondTitle.Split('(')[1];
            }
            catch { }

            paint.Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(secondTitle);
            canvas.DrawShapedText(secondTitle, new SKPoint((float)(_strokeWidth + x), (float)_titleFontSize), paint);

            return (float)(_strokeWidth + x) + paint.MeasureTextShaped(secondTitle);
        }

        /// <summary>
        /// Handles the PaintSurface event of the View control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event args.</param>
        void OnPaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args)
        {
            // Paints the lower canvas. It recomputes every shared layout field, validates the
            // range, draws the background, ticks and labels, and then draws the bars, with each
            // bar also redrawing the bounds.
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            // For a 200-pixel height, axis font 13, padding 6.5, value font 32, legend font 16 and
            // margin 19.5 follow from these lines.
            _axisFontSize = AxisFontSizePercentage * info.Height;
            _canvasPadding = _axisFontSize / 2;
            _valueFontSize = ValueFontSizePercentage * info.Height;
            _legendValueFontSize = LegendValueFontSizePercentage * info.Height;
            _strokeWidth = StrokeWidthPercentage * info.Width;
            _margin = _axisFontSize + _axisFontSize * (decimal)0.5;
            // Only MTS_1080p reserves the extra bottom strip for the tick labels.
            _marginMTS4 = Constants.UIMeasure.DeviceType == DeviceType.MTS_1080p ? _margin : 0;
            // Bound labels inside bars are pushed down by 5% of the height, for example 10 pixels
            // on a 200-pixel canvas.
            _marginBounds = (float)(info.Height * 0.05);
            // Plot width in units. For example, width 1000 with padding 6.5 and margin 19.5 over
            // 10 intervals gives (1000 - 52) / 10 = 94.8. A count such as 12.5 is used as it is, as
            // the values are mapped with it, so the last unit is a half one.
            _unitSize = (((decimal)info.Width) - (_canvasPadding + _margin) * 2) / IntervalValue;
            _xValuePickerLenght = _axisFontSize / 4;
            // The outside-legend placement state starts fresh on every paint.
            _externalValueColumnForPositiveValue = 0;
            _totalPaddingTextLegends = 0;
            _externalValueColumnForNegativeValue = 1;

            if (StartValue > EndValue)
            {
                // The layout fields above are already updated when this throws, so the header can
                // still repaint with them.
                throw new LineChartException("StartValue couldn't be greater than EndValue");
            }

            // The header is invalidated after the layout fields are set, so its paint reads the
            // current margins and stroke width.
            UpperBar.InvalidateSurface();

            var delta = Math.Abs(EndValue - StartValue);
            // The step is rounded to 2 decimals for ranges under 0.1 and to 1 decimal otherwise.
            // Range 0–100 with 10 intervals gives 10, and range 0–0.05 with 5 intervals gives
            // 0.01.
            _incrementalDelta = Math.Round(delta / IntervalValue, ((delta) < (decimal)0.1 ? 2 : 1));
            // The step counts as integer when rounding it to 0 decimals leaves its invariant text
            // unchanged, so 10 gives true and 2.5 gives false.
            _isIntIncrementalDelta = _incrementalDelta.ToString(System.Globalization.CultureInfo.InvariantCulture) == Math.Round(_incrementalDelta, 0).ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Axis, ticks and labels are drawn even for an empty range. Bars are skipped by the
            // return below, because mapping them would divide by zero.
            DrawAxisAndBackGround(info, canvas);
            DrawXValuePicker(info, canvas);
            DrawXValueText(info, canvas);
            if ((EndValue - StartValue) == 0)
                return;
            // Outside-legend positions from the previous paint must not shift this paint's
            // legends.
            _valueLegendYAndPadding.Clear();
            // The sum bar is drawn before the individual bars and goes in the upper part of the
            // canvas.
            if (ShowSummBar)
            {
                DrawSumBar(canvas, info);
            }
            // Uses _titleFontSize, which is set only by the header paint.
            _boundsPaint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_titleFontSize,
                TextAlign = SKTextAlign.Left
            };
            _drawOriginSeparator = StartValue < 0 && EndValue > 0;

            if (_drawOriginSeparator)
            {
                DrawOriginSeparator(info, canvas);
            }

            // Bounds are redrawn after every bar, so they stay above all bars. When Values is
            // empty no bounds are drawn.
            foreach (var value in Values)
            {
                DrawLineChart(info, canvas, value);
            }
        }

        /// <summary>
        /// Adds up each segment's length. Segments 0–30 and 30–50 give a sum bar from 0 to 50 with
        /// a fixed two-color gradient.
        /// </summary>
        private void DrawSumBar(SKCanvas canvas, SKImageInfo info)
        {
            decimal sum = new decimal();
            foreach (var value in Values)
            {
                sum += value.EndValue - value.StartValue;
            }
            StackChartLine sumValue = new StackChartLine()
            {
                StartValue = 0,
                EndValue = sum,
                Colors = new SKColor[]
                 {
                            SKColor.Parse("#12824f"),
                            SKColor.Parse("#4fbc64")

                 }
            };
            // The last argument marks it as the sum line, which places it in the upper part of the
            // canvas.
            DrawLineChart(info, canvas, sumValue, true);
        }

        /// <summary>
        /// Draws a line for each positive bound and, when the header had no room, its labels inside
        /// the bars. The count advances only for drawn bounds, so label sides alternate among them.
        /// </summary>
        private void DrawBounds(SKCanvas canvas, SKImageInfo info, SKPaint paint, bool drawOriginSeparator)
        {
            if (Bounds != null && Bounds.Any())
            {
                var count = 0;
                var maxBound = Bounds.Max(b => b.Value);
                // True when any bound, rounded to 2 decimals, is below a quarter of the largest.
                // Bounds 10 and 80 give 10 < 20, so true. Non-positive bounds take part in this
                // test.
                var isAnyBoundNearOrigin = Bounds.Select(b => b.Value).Any(v => ((float)decimal.Round(v, 2)) < (float)(maxBound / 4));
                foreach (var bound in Bounds)
                {
                    if (bound.Value > 0)
                    {
                        // Pixel x including the left margin and padding. A bound of 50 on 0–100
                        // with a 948-pixel plot maps to 474 + 26 = 500.
                        var boundX = ((bound.Value - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue + _margin + _canvasPadding;
                        DrawBound(canvas, boundX, info.Height, bound.BoundColor);
                        if (DrawBoundsInBar)
                        {
                            DrawBoundsValueInBar(canvas, bound, boundX, paint, count, isAnyBoundNearOrigin, drawOriginSeparator);
                        }
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Labels alternate four strokes left (right-aligned) or right (left-aligned) of the line.
        /// </summary>
        private void DrawBoundsValueInBar(SKCanvas canvas, Bound bound, decimal boundX, SKPaint paint, int count,
            bool isAnyBoundNearOrigin, bool drawOriginSeparator)
        {
            var addon = count % 2 == 0 ? -(_strokeWidth * 4) : _strokeWidth * 4;
            var boundTitle = bound.BoundTitle.ToUpper();
            paint.Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(boundTitle);
            paint.TextAlign = count % 2 == 0 ? SKTextAlign.Right : SKTextAlign.Left;
            var tamanho = paint.MeasureTextShaped(boundTitle);
            // A right-aligned title that would start left of the canvas is flipped to the right of
            // the line. With boundX 30, stroke 1 and title width 50: 30 - 4 - 50 < 0, so the title
            // is drawn left-aligned at 34.
            if (paint.TextAlign == SKTextAlign.Right && addon + boundX - (decimal)tamanho < 0)
            {
                paint.TextAlign = SKTextAlign.Left;
                addon = _strokeWidth * 4;

            }
            var titleX = (float)(addon + boundX);
            var text = decimal.Round(bound.ValueText, 2).ToString("G29");

            paint.Color = SKColors.Gray;
            // A dark box behind the title is used only on TB_67, when some bound is near the
            // origin and the range crosses zero. The single & gives the same result as && for
            // these bools.
            if (Constants.UIMeasure.DeviceType == DeviceType.TB_67 & isAnyBoundNearOrigin && drawOriginSeparator)
            {
                // The box needs the text's left edge, so a right-aligned title's width is
                // subtracted.
                DrawTextBackgroundRect(canvas, titleX - (paint.TextAlign == SKTextAlign.Right ? tamanho : 0), tamanho);
            }
            // The title baseline is one title size plus the bound margin from the top.
            canvas.DrawShapedText(boundTitle, new SKPoint(titleX, (float)_titleFontSize + _marginBounds), paint);

            paint.Color = SKColors.White;
            var textValueX = (float)(addon + boundX);

            canvas.DrawShapedText(text,
                new SKPoint(textValueX, _marginBounds + (float)(_titleFontSize + _titleFontSize + (decimal)0.1 * _titleFontSize)), paint);
        }

        /// <summary>
        /// The negative height makes the box extend upward from its y. It spans from _marginBounds
        /// to the title size plus 1.25 × _marginBounds, and it is padded 0.2 × _marginBounds on
        /// each side of the text.
        /// </summary>
        private void DrawTextBackgroundRect(SKCanvas canvas, float textX, float textLength)
        {
            var background = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColor.Parse("#212121").WithAlpha(204)
            };

            canvas.DrawRect(
                    textX - _marginBounds / 5,
                    (float)_titleFontSize + _marginBounds * 5 / 4,
                    textLength + _marginBounds * 2 / 5,
                    -((float)_titleFontSize + _marginBounds * 1f / 4),
                    background);
        }

        /// <summary>
        /// The path traces the left axis, the bottom axis and the right axis, and is left open at
        /// the top.
        /// </summary>
        private void DrawAxisAndBackGround(SKImageInfo info, SKCanvas canvas)
        {
            var linePath = new SKPath();

            linePath.MoveTo((float)_canvasPadding + (float)_margin, 0);
            linePath.LineTo((float)_canvasPadding + (float)_margin, info.Height - (float)_margin - (float)_marginMTS4);
            linePath.LineTo(info.Width - (float)_canvasPadding - (float)_margin, info.Height - (float)_margin - (float)_marginMTS4);
            linePath.LineTo(info.Width - (float)_canvasPadding - (float)_margin, 0);

            var firstPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _secondBackGroundColor,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)_strokeWidth
            };

            // The fill closes the open path implicitly and paints the whole plot area.
            canvas.DrawPath(linePath, firstPaint);

            // Stripes are drawn after the fill and before the outline, so the axis lines stay on
            // top.
            DrawAlternateLineColor(info, canvas);

            firstPaint.Color = SKColors.White;
            firstPaint.Style = SKPaintStyle.Stroke;

            // The stroke does not close the path, so only three sides get a white line.
            canvas.DrawPath(linePath, firstPaint);
        }

        /// <summary>
        /// With an integer step the stripes are a quarter unit wide every half unit, otherwise half
        /// a unit wide every unit. A 94.8 unit with integer step gives 23.7-wide stripes every
        /// 47.4.
        /// </summary>
        private void DrawAlternateLineColor(SKImageInfo info, SKCanvas canvas)
        {
            var strockWidthAlternateLine = (float)(_isIntIncrementalDelta ? _unitSize / 4 : _unitSize / 2);
            // Stroke paths are centred on x, so starting half a stripe in puts the first stripe's
            // left edge on the axis.
            var x = _canvasPadding + _margin + (decimal)(strockWidthAlternateLine / 2);
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = _firstBackGroundColor,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = strockWidthAlternateLine
            };

            while (x <= (decimal)info.Width - _canvasPadding - _margin)
            {
                var alternatePath = new SKPath();

                // Inset by one stroke width at top and bottom, so the stripes do not cover the
                // outline.
                alternatePath.MoveTo((float)x, (float)_strokeWidth);
                alternatePath.LineTo((float)x, info.Height - (float)_margin - (float)_marginMTS4 - (float)_strokeWidth);
                x += _isIntIncrementalDelta ? _unitSize / 2 : _unitSize;
                canvas.DrawPath(alternatePath, paint);
            }
        }

        /// <summary>
        /// Draws one tick per unit below the bottom axis. The right-edge tick appears only when the
        /// running sum does not pass the edge.
        /// </summary>
        private void DrawXValuePicker(SKImageInfo info, SKCanvas canvas)
        {
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)_strokeWidth
            };
            decimal x = _margin + _canvasPadding;

            while (x <= (decimal)info.Width - _canvasPadding - _margin)
            {
                var valuePickerPath = new SKPath();
                valuePickerPath.MoveTo((float)x, info.Height - (float)_margin - (float)_marginMTS4);
                valuePickerPath.LineTo((float)x, info.Height - (float)_margin - (float)_marginMTS4 + (float)_xValuePickerLenght);
                canvas.DrawPath(valuePickerPath, paint);
                x += _unitSize;
            }
        }

        private void DrawXValueText(SKImageInfo info, SKCanvas canvas)
        {
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_axisFontSize,
                TextAlign = SKTextAlign.Center
            };
            decimal x = _margin + _canvasPadding;
            // Labels sit on the bottom of the canvas, above the extra MTS_1080p strip when there
            // is one.
            var y = info.Height - (float)_marginMTS4;
            var startValue = StartValue;
            // Rebuilt from the rounded step, so it can differ from EndValue. For example, 0–10
            // over 3 intervals gives step 3.3 and end 9.9.
            var endValue = _incrementalDelta * IntervalValue + StartValue;

            //Set precition for number decimals
            var prevision = endValue < 0.1m ? 2 : 1;

            // The loop stops before the right edge. The label at the edge is handled after the
            // loop.
            while (x < (decimal)info.Width - _canvasPadding - _margin && startValue <= endValue)
            {
                //Means that this mark should be filled with a label
                if (!_isIntIncrementalDelta)
                {
                    // With a fractional step, whole-number labels are white and the others gray.
                    // With an integer step all labels are gray.
                    if (startValue.ToString(System.Globalization.CultureInfo.InvariantCulture) ==
                        Math.Round(startValue, 0).ToString(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        paint.Color = SKColors.White;
                    }
                    else
                    {
                        paint.Color = SKColor.Parse(GrayColor);
                    }
                }
                else
                {
                    paint.Color = SKColor.Parse(GrayColor);
                }

                //Means that this mark is the first one of the axis
                if (x == _margin + _canvasPadding)
                {
                    // The first label is centre-aligned, so shifting it right by half its width
                    // keeps it from crossing the left edge.
                    canvas.DrawText(startValue.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        ((float)x) + paint.MeasureText(Math.Round(startValue, endValue >= ((decimal)10) ? 0 : prevision)
                        .ToString(System.Globalization.CultureInfo.InvariantCulture)) / 2, y, paint);
                }
                else
                {
                    canvas.DrawText(Math.Round(startValue, endValue >= ((decimal)10) ? 0 : prevision)
                        .ToString(System.Globalization.CultureInfo.InvariantCulture), (float)x, y,
                        paint);
                }
                startValue += _incrementalDelta;
                // Rounding each sum keeps drift out of the labels. Values of 10 and above use 0
                // decimals.
                startValue = Math.Round(startValue, endValue >= 10 ? 0 : prevision);
                x += _unitSize;
            }
            // Draws the label at the right edge. With 0–100 and 10 intervals the loop draws 0 to
            // 90, stops with x on the edge, and 100 is drawn there.
            if (startValue <= Math.Round(endValue, endValue >= ((decimal)10) ? 0 : prevision))
            {
                canvas.DrawText(Math.Round(startValue, endValue >= ((decimal)10) ? 0 : prevision)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture), (float)x, y, paint);
            }
        }

        /// <summary>
        /// Maps one segment to a filled rectangle. On 0–100 with a 948-pixel plot and a 26-pixel
        /// left offset, segment 20–50 spans x 215.6 to 500.
        /// </summary>
        private void DrawLineChart(SKImageInfo info, SKCanvas canvas, StackChartLine value, bool isSummLine = false)
        {
            var path = new SKPath();
            decimal startX = ((value.StartValue - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue + _margin + _canvasPadding;
            if (value.StartValue < StartValue)
                startX = default;
            decimal endX = ((value.EndValue - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue + _margin + _canvasPadding;
            if (value.EndValue > EndValue)
                endX = _unitSize * IntervalValue;

            float startY = 0;
            float endY = info.Height - (float)_marginMTS4;

            if (ShowSummBar && !isSummLine)
            {
                // With a sum bar shown, the individual bars start just below the canvas middle.
                startY = info.Height / 2 - (float)_margin / 2 - (float)_strokeWidth / 2;
            }

            if (isSummLine)
            {
                // The sum bar's bottom lands at height/2 - margin/2 - stroke/2, the same y where
                // the individual bars start.
                endY = info.Height / 2 + (float)_margin / 2 + (float)_strokeWidth / 2;
            }

            // The left edge is inset one stroke, leaving a thin gap after the previous bar's end.
            path.MoveTo((float)(startX + _strokeWidth), startY);
            path.LineTo((float)endX, startY);
            path.LineTo((float)endX, endY - (float)_margin - (float)_strokeWidth);
            path.LineTo((float)(startX + _strokeWidth), endY - (float)_margin - (float)_strokeWidth);
            path.Close();
            // A horizontal gradient from start to end. Clamp keeps the end colors beyond the
            // points.
            var startPoint = new SKPoint((float)startX, (endY - startY) / 2);
            var endPoint = new SKPoint((float)endX, (endY - startY) / 2);
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Shader = SKShader.CreateLinearGradient(startPoint, endPoint, value.Colors, null, SKShaderTileMode.Clamp),
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)_strokeWidth
            };

            canvas.DrawPath(path, paint);


            DrawBlackEndOfLineChart(canvas, endX, startY, endY, value);
            DrawTextLegendOfLineChart(info, canvas, value, startX, endX, startY, endY);

            // Redrawn after each bar so the bound lines stay visible above it.
            DrawBounds(canvas, info, _boundsPaint, _drawOriginSeparator);
        }

        /// <summary>
        /// Darkens a five-stroke-wide band at the bar's end.
        /// </summary>
        private void DrawBlackEndOfLineChart(SKCanvas canvas, decimal endX, float startY, float endY, StackChartLine value)
        {
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)_strokeWidth,
                Color = SKColors.Black.WithAlpha(127)
            };

            decimal pointToDisplayEnd;
            if (value.EndValue > 0)
            {
                // For a positive end the band lies left of endX, inside the bar.
                pointToDisplayEnd = endX - (_strokeWidth * 5);
            }
            else
            {
                // For a bar ending at zero or below, the band lies right of endX. On a negative
                // bar, whose end is its left edge, that is inside the bar.
                pointToDisplayEnd = endX + (_strokeWidth * 5);
            }

            var path = new SKPath();
            path.MoveTo((float)pointToDisplayEnd, startY);
            path.LineTo((float)endX, startY);
            path.LineTo((float)endX, endY - (float)_margin - (float)_strokeWidth);
            path.LineTo((float)pointToDisplayEnd, endY - (float)_margin - (float)_strokeWidth);
            path.Close();

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Places the legend and value text inside the bar when GetIfIsOut says they fit, and
        /// otherwise in columns outside the bars. It then widens the axis when the text passes the
        /// plot's right edge.
        /// </summary>
        private void DrawTextLegendOfLineChart(SKImageInfo info, SKCanvas canvas, StackChartLine value,
            decimal startX, decimal endX, float startY, float endY)
        {
            var legendPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_legendValueFontSize,
                TextAlign = SKTextAlign.Left,
                Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(value.Legend)
            };

            var valuePaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_valueFontSize * 1.5f,
                Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerif(value.Legend),
                TextAlign = SKTextAlign.Left
            };

            var legendSize = 0f;
            if (!string.IsNullOrEmpty(value.Legend))
            {
                legendSize = legendPaint.MeasureTextShaped(value.Legend.ToUpper());
            }

            // The value text is the segment length rounded to 2 decimals.
            var valueSize = valuePaint.MeasureTextShaped(Widgets.Common.Utils.DecimalToString(decimal.Round(value.EndValue - value.StartValue, 2)));
            var paddingStartExternalTextLegend = (info.Width) * 0.01f;
            var paddingStartInsideTextLegend = (info.Width) * 0.01f;
            float padding;
            float biggesText;
            if (legendSize > valueSize)
            {
                // The column width for outside text is 1.2 times the wider of legend and value, so
                // a 50-pixel legend gives 60.
                padding = legendSize + legendSize * 0.2f;
                biggesText = legendSize;
            }
            else
            {
                padding = valueSize + valueSize * 0.2f;
                biggesText = valueSize;
            }

            var isTooBig = GetIfIsOut(startX, endX, value);

            float x;
            // The legend baseline sits about 18% down the bar band, adjusted by margin, stroke and
            // legend font size.
            var legendY = startY + (endY - startY) * 0.18f - (float)(_margin + _strokeWidth - _legendValueFontSize);
            // A legend is drawn only when there is more than one segment and it has text.
            if (Values.Count() > 1 && !string.IsNullOrEmpty(value.Legend))
            {
                if (!isTooBig)
                {
                    if (startX < endX)
                    {
                        // Inside a forward bar, the text starts so that its widest line ends one
                        // padding before endX.
                        x = (float)endX - biggesText - paddingStartInsideTextLegend;
                    }
                    else
                    {
                        x = (float)endX + paddingStartInsideTextLegend;
                    }
                }
                else
                {
                    x = GetStartPositionIfLegendIsOut(info.Width, legendY, paddingStartExternalTextLegend,
                        padding, startX, endX);
                }

                canvas.DrawText(value.Legend.ToUpper(), new SKPoint(x, legendY), legendPaint);
            }

            // The value baseline is about the vertical middle of the bar band.
            var valueY = startY + (endY - startY) / 2 - (float)(_margin / 2 + _strokeWidth - _valueFontSize / 2);
            if (!isTooBig)
            {
                if (startX < endX)
                {
                    x = (float)endX - biggesText - paddingStartInsideTextLegend;
                }
                else
                {
                    x = (float)endX + paddingStartInsideTextLegend;
                }
            }
            else
            {
                x = GetStartPositionIfLegendIsOut(info.Width, valueY, paddingStartExternalTextLegend, padding,
                    startX, endX);

                // Outside a bar, a gradient strip in the bar's colors is drawn behind the value so
                // it reads as belonging to that bar.
                DrawContainerTextLegendOfLineChart(canvas, x, valueY, valueSize, valuePaint.TextSize, value.Colors);
            }

            canvas.DrawText(Widgets.Common.Utils.DecimalToString(decimal.Round(value.EndValue - value.StartValue, 2)),
                new SKPoint(x, valueY), valuePaint);

            // Right ends of the text, measured from the canvas edge like the plot width below. The
            // legend width is also counted when no legend is drawn.
            var inc = Math.Ceiling((double)(x + legendSize));
            var inc2 = Math.Ceiling((double)(x + valueSize));
            var unitSizeToDecimal = _unitSize * IntervalValue;

            if ((decimal)inc > unitSizeToDecimal || (decimal)inc2 > unitSizeToDecimal)
            {
                var del = inc > inc2 ? inc : inc2;
                canInvalidate = false;
                // Scales EndValue by how far the text overshoots. A 948 plot width with text
                // ending at 1000 turns 100 into about 105.49. The flag keeps this set from
                // repainting on its own.
                EndValue = EndValue * (decimal)del / unitSizeToDecimal;
                canInvalidate = true;

                // For 0 to 105.49 this gives 10.549 intervals. A repaint follows through the
                // IntervalValue change handler when the count differs from the current one.
                IntervalValue = ResizeLineChart(StartValue, EndValue);
            }
        }

        /// <summary>
        /// Returns x for text that does not fit inside its bar. Forward bars stack columns right of
        /// the farthest bar end, and reverse bars stack columns left of the nearest end.
        /// </summary>
        private float GetStartPositionIfLegendIsOut(int width, float y, float paddingStartExternalTextLegend,
            float paddingTextLegend, decimal startX, decimal endX)
        {
            float x;
            if (startX < endX)
            {
                // Counts recorded entries at the same y.
                _externalValueColumnForPositiveValue = _valueLegendYAndPadding.Count(item => item.Item1 == y);
                if (_externalValueColumnForPositiveValue > 0)
                {
                    _totalPaddingTextLegends = _valueLegendYAndPadding.Find(item => item.Item1 == y).Item2;
                }
                else
                {
                    _totalPaddingTextLegends = 0;
                }

                // x = farthest end + external padding + recorded padding × entry count. With a
                // farthest end of 500, padding 10 and no entry yet, x is 510.
                x = (float)(GetBiggerEndX() + (decimal)paddingStartExternalTextLegend + (decimal)_totalPaddingTextLegends * (decimal)_externalValueColumnForPositiveValue);

                if (_externalValueColumnForPositiveValue > 0)
                {
                    var valueTest = _valueLegendYAndPadding.Find(item => item.Item1 == y);
                    valueTest.Item2 += paddingTextLegend;
                }
                else
                {
                    // The first outside text at this y records its column width for later ones.
                    _valueLegendYAndPadding.Add((y, paddingTextLegend));
                }
            }
            else
            {
                // Each call, legend or value, moves the next leftward text one column further
                // left, because the counter is shared.
                x = (float)(GetSmallerEndX(width) - (decimal)paddingStartExternalTextLegend - ((decimal)paddingTextLegend * _externalValueColumnForNegativeValue));
                _externalValueColumnForNegativeValue++;
            }

            return x;
        }

        /// <summary>
        /// Draws a gradient strip 1.2 font sizes thick, centred a third of a font size above the
        /// baseline, so it sits behind the text glyphs.
        /// </summary>
        private static void DrawContainerTextLegendOfLineChart(SKCanvas canvas, float x, float y, float lenght,
            float fontSize, SKColor[] colors)
        {
            var path = new SKPath();
            var startPoint = new SKPoint(x, y - fontSize / 3);
            var endPoint = new SKPoint(x + lenght, y - fontSize / 3);
            path.MoveTo(startPoint);
            path.LineTo(endPoint);
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Shader = SKShader.CreateLinearGradient(startPoint, endPoint, colors, null, SKShaderTileMode.Clamp),
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = fontSize * 1.2f
            };

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// A vertical line three strokes wide from the top down to the bottom of the plot.
        /// </summary>
        private void DrawBound(SKCanvas canvas, decimal boundX, float endY, SKColor color)
        {
            var linePath = new SKPath();
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = color,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)_strokeWidth * 3
            };

            linePath.MoveTo((float)boundX, 0);
            linePath.LineTo((float)boundX, endY - (float)_margin - (float)_marginMTS4 - (float)_strokeWidth);

            canvas.DrawPath(linePath, paint);
        }

        /// <summary>
        /// Two vertical lines two strokes apart, joined at the bottom, reaching past the axis by
        /// the tick length. On -50 to 150 with a 948-pixel plot the centre is at 237 + 26 = 263.
        /// </summary>
        private void DrawOriginSeparator(SKImageInfo info, SKCanvas canvas)
        {
            var originX = ((0 - StartValue) / (EndValue - StartValue)) * (_unitSize * IntervalValue) + _margin + _canvasPadding;
            var originWidth = _strokeWidth * 2;
            var originPath = new SKPath();
            originPath.MoveTo((float)(originX - originWidth), 0);
            originPath.LineTo((float)(originX - originWidth), info.Height - (float)_margin - (float)_marginMTS4 + (float)_xValuePickerLenght);
            originPath.LineTo((float)(originX + originWidth), info.Height - (float)_margin - (float)_marginMTS4 + (float)_xValuePickerLenght);
            originPath.LineTo((float)(originX + originWidth), 0);

            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = (float)originWidth
            };
            canvas.DrawPath(originPath, paint);
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Largest bar end in pixels, with margin and padding. It starts at 0, so with no segments
        /// it is 0.
        /// </summary>
        private decimal GetBiggerEndX()
        {
            decimal x = 0;

            foreach (var value in Values)
            {
                decimal newX = ((value.EndValue - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue + _margin + _canvasPadding;
                if (newX > x)
                    x = newX;
            }

            return x;
        }

        /// <summary>
        /// Smallest bar end from the plot edge, without margin or padding. It starts from the
        /// canvas width, so with no segments that width is returned.
        /// </summary>
        private decimal GetSmallerEndX(float totalWidth)
        {
            decimal x = (decimal)totalWidth;

            foreach (var value in Values)
            {
                decimal newX = ((value.EndValue - StartValue) / (EndValue - StartValue)) * _unitSize * IntervalValue;
                if (newX < x)
                    x = newX;
            }

            return x;
        }

        private bool GetIfIsOut(decimal startX, decimal endX, StackChartLine value)
        {
            // For a negative end the coordinates are swapped, so the width below comes out
            // positive.
            if (value.EndValue < 0)
            {
                var temp = startX;
                startX = endX;
                endX = temp;
            }
            var isTooBig = true;
            var legendPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_legendValueFontSize,
                TextAlign = SKTextAlign.Right,
                Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(value.Legend)
            };

            var valuePaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                IsAntialias = true,
                IsDither = true,
                TextSize = (float)_valueFontSize * 1.5f,
                TextAlign = SKTextAlign.Right,
                Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerif(value.Legend)
            };
            // A null legend counts as zero width.
            var legendSize = value.Legend != null ? legendPaint.MeasureTextShaped(value.Legend.ToUpper()) : 0;
            // The text fits when the bar is wider than legend font × 1.5 plus legend width, and
            // also wider than the value font plus the value text width. A 200-pixel bar fits a
            // 60-pixel legend at font 16 (needs 84) and a 70-pixel value at font 32 (needs 102).
            if ((float)endX - (float)startX > (float)_legendValueFontSize * 1.5f + legendSize
                && (float)endX - (float)startX > (float)_valueFontSize + valuePaint.MeasureTextShaped(
                    Widgets.Common.Utils.DecimalToString(decimal.Round(value.EndValue - value.StartValue, 2))))
            {
                isTooBig = false;
            }
            return isTooBig;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Calculates the interval count of the axis for the given value range.
        /// </summary>
        /// <param name="startValue">Start value.</param>
        /// <param name="endValue">End value.</param>
        public static decimal ResizeLineChart(decimal startValue, decimal endValue)
        {
            decimal newResult;
            // Picks an interval count from the range. Ranges 120 → 12, 40 → 8, 25 → 12.5, 10 → 10,
            // 3 → 15, 0.05 → 5 and 0.005 → 5. Ranges from 0.1 up to 2 fall to the last branch, so
            // 1 → 10.
            var delta = Math.Abs(endValue - startValue);

            if (delta >= 50)
            {
                newResult = delta / 10;
            }
            else if (delta >= 30 && delta < 50)
            {
                newResult = delta / 5;
            }
            else if (delta >= 20 && delta < 30)
            {
                newResult = delta / 2;
            }
            else if (delta >= 5 && delta < (decimal)20)
            {
                newResult = delta;
            }
            else if (delta >= 2 && delta < 5)
            {
                newResult = delta * 5;
            }
            else if (delta >= (decimal)0.01 && delta < (decimal)0.1)
            {
                newResult = delta * 100;
            }
            else if (delta < (decimal)0.01)
            {
                newResult = delta * 1000;
            }
            else
            {
                newResult = delta * 10;
            }

            // A zero range yields 0 intervals, and 1 is returned instead so the unit-size division
            // stays defined.
            if (newResult == 0)
            {
                return 1;
            }
            else
            {
                return newResult;
            }
        }
        #endregion
        #region Disposable
        /// <summary>
        /// False only while the legend overflow code resets EndValue. The EndValue and
        /// IntervalValue handlers check it before repainting.
        /// </summary>
        private bool canInvalidate = true;
        /// <summary>
        /// Detaches from the collection currently bound, so its later changes no longer reach this
        /// chart.
        /// </summary>
        public override void Dispose()
        {
            Values.CollectionChanged -= OnValuesChanged;

        }
        #endregion

        /// <summary>
        /// Requests a repaint of both surfaces. The lower paint then invalidates the header once
        /// more after updating the layout fields.
        /// </summary>
        public void InvalidateChart()
        {
            UpperBar.InvalidateSurface();
            EfficencyBar.InvalidateSurface();
        }
    }
}
