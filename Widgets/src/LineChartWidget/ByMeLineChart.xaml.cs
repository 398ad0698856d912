/*
 * Builds a Syncfusion area chart that plots one or more date/value series, each with its own pair
 * of colors, over a date axis whose span and labels follow a Day, Week, Month or Year frequency.
 * Setting ItemsSource clears the chart, computes padded and rounded y bounds from all values,
 * rebuilds the numeric and date axes, and then adds one area series per tuple. Each series gets a
 * SkiaSharp-drawn marker label whose visibility is bound to each point's date against the series'
 * latest date. Changing DateTimeAxisFrequency rebuilds only the date axis, reading the earliest
 * date from ItemsSource. The chart renders axis labels in LabelFormat, and per-axis handlers then
 * parse and rewrite them; these handlers are kept in fields so they can be detached. On tablets an
 * extra pan behavior scrolls the date axis to a window around a pivot point after the series
 * render.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FontAttributes = Xamarin.Forms.FontAttributes;

namespace Widgets.LineChartWidget
{
    /// <summary>
    /// Area chart whose axes, series and label handlers are rebuilt from the bindable properties
    /// below; Dispose detaches the label handlers from the current axes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed class ByMeLineChart : SfChart, IDisposable
    {
        /// <summary>
        /// Current y axis, kept so its LabelCreated handler can be detached and so the handler can
        /// read its VisibleMaximum.
        /// </summary>
        private NumericalAxis _numericalAxis;
        /// <summary>
        /// Current x axis, replaced by a new instance on every SetDateTimeAxis call; the label
        /// handlers and tablet zooming read its Minimum and Maximum.
        /// </summary>
        private DateTimeAxis _dateTimeAxis;
        /// <summary>
        /// Handler attached to the date axis LabelCreated event, stored so the next frequency
        /// setter or Dispose can unsubscribe it.
        /// </summary>
        private EventHandler<ChartAxisLabelEventArgs> _labelDateTimeAxisEventHandler;
        private EventHandler<ChartAxisLabelEventArgs> _labelNumericalAxisEventHandler;

        /// <summary>
        /// Step used by ComputeCeiling: tenths that are odd after rounding up are raised to the
        /// next even tenth, and only bounds below this value are rounded that way.
        /// </summary>
        public const int MinMultiplier = 2;

        /// <summary>
        /// Date and hour pattern built once in the constructor from device settings; axes emit
        /// labels in this pattern, and every date label handler parses with the same pattern, so
        /// both must stay in sync.
        /// </summary>
        public readonly String LabelFormat;

        /// <summary>
        /// Sentinel-initialised (DateTime.MaxValue) record of the first Day-view window start seen
        /// by Self_SeriesRendered; later windows are compared against it to pick the narrow or wide
        /// zoom range.
        /// </summary>
        private DateTime _firstHourViewMin;
        /// <summary>
        /// Month-view counterpart of _firstHourViewMin, also starting at DateTime.MaxValue until
        /// the first tablet render stores a value.
        /// </summary>
        private DateTime _firstDayInMonthMin;

        //max and min range for the values in the y axis
        public Double MinYBoundOfTheChart { get; private set; }
        /// <summary>
        /// Set by ComputeMaxYBound and used as the numerical axis Maximum; it keeps its previous
        /// value when ItemsSource has no data points.
        /// </summary>
        public Double MaxYBoundOfTheChart { get; private set; }

        //specific model, set only in case of tablet device
        private ChartDataModel PivotModel { get; set; }

        /// <summary>
        /// Trackball behavior added in the constructor on every device type.
        /// </summary>
        public CustomTrackballBehavior CustomTrackballBehavior { get; }
        /// <summary>
        /// Custom zoom/pan behavior added in the constructor on every device type.
        /// </summary>
        public CustomZoomPanBehaviours CustomZoomPanBehaviours { get; }

        //this behaviours is for characteristic of sfchart, only for tablet
        public ChartZoomPanBehavior slideAxisBehaviours { get; }

        /// <summary>
        /// Bindable frequency defaulting to Month; each change rebuilds the date axis through
        /// DateTimeAxisFrequencyChanged.
        /// </summary>
        public static readonly BindableProperty DateTimeAxisFrequencyProperty =
            BindableProperty.Create(
                nameof(DateTimeAxisFrequency), typeof(DateTimeAxisFrequency), typeof(ByMeLineChart),
                DateTimeAxisFrequency.Month,
                propertyChanged: DateTimeAxisFrequencyChanged);

        public DateTimeAxisFrequency DateTimeAxisFrequency
        {
            get => (DateTimeAxisFrequency)GetValue(DateTimeAxisFrequencyProperty);
            set => SetValue(DateTimeAxisFrequencyProperty, value);
        }

        /// <summary>
        /// Rebuilds the x axis for the new frequency using the earliest date already in
        /// ItemsSource; series and y bounds are left untouched.
        /// </summary>
        private static void DateTimeAxisFrequencyChanged(BindableObject bindable,
            object oldvalue, object newvalue)
        {
            var self = (ByMeLineChart)bindable;
            self.SetDateTimeAxis();
        }

        /// <summary>
        /// Text shown in place of the topmost y-axis label; it is read inside the numeric label
        /// handler each time a label is created.
        /// </summary>
        public static readonly BindableProperty SecondaryAxisTitleProperty = BindableProperty.Create(
            nameof(SecondaryAxisTitle),
            typeof(String), typeof(ByMeLineChart),
            "default");

        public String SecondaryAxisTitle
        {
            get => (String)GetValue(SecondaryAxisTitleProperty);
            set => SetValue(SecondaryAxisTitleProperty, value);
        }

        //this type refers to one line in the chart
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource),
                typeof(ObservableCollection<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)>),
                typeof(ByMeLineChart),
                propertyChanged: ItemsSourceChanged);

        /// <summary>
        /// One tuple per plotted line: the points, the main color for stroke, fill and marker, and
        /// the second color that ends the marker gradient.
        /// </summary>
        public ObservableCollection<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)> ItemsSource
        {
            get => (ObservableCollection<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)>)GetValue(
                ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Full rebuild on every assignment. A null value is treated as an empty collection, so the
        /// chart is cleared and the axes are rebuilt with no series.
        /// </summary>
        private static void ItemsSourceChanged(BindableObject bindable, object oldvalue,
            object newvalue)
        {
            var self = (ByMeLineChart)bindable;
            var values =
                (ObservableCollection<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)>)
                newvalue ?? new ObservableCollection<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)>();

            // Annotations and series are cleared first because SetNumericalAxis below may add a
            // fresh zero line, and the loop adds one series per tuple.
            self.ChartAnnotations.Clear();
            self.Series.Clear();

            // Bounds must be computed before SetNumericalAxis, which copies MinYBoundOfTheChart
            // and MaxYBoundOfTheChart into the new axis.
            self.SetMinAndMaxValues(values);
            self.SetNumericalAxis();
            // SetDateTimeAxis reads ItemsSource through GetMinAndMaxDateInXAxis, which at this
            // point already returns the new value.
            self.SetDateTimeAxis();

            //reset pivot model
            self.PivotModel = null;

            // Each tuple becomes one AreaSeries; its list is used directly, so the flag set below
            // is written into the caller's model objects.
            foreach (var (data, mainColor, secondColor) in values)
            {
                var chartDatas = data;
                var lastOrDefault = chartDatas.LastOrDefault();
                if (lastOrDefault != null)
                {
                    // Only the last point of each non-empty series is flagged; an empty list is
                    // skipped.
                    lastOrDefault.IsFakePoint = true;
                }

                // The pivot ends up as the first point with the latest date among all series. For
                // example, series starting at 08:00 and 10:00 give the 10:00 point.
                if (UIMeasure.DeviceType == DeviceType.Tablet)
                {
                    var first = chartDatas.FirstOrDefault();

                    //if there is not a pivot model or the first element is not null
                    //and is less than a the date of the other pivot value...
                    if (self.PivotModel == null ||
                        (first != null && self.PivotModel.Date.Ticks < first.Date.Ticks))
                    {
                        self.PivotModel = first;
                    }
                }

                // The builder receives the same list, so the IsFakePoint flag set above is visible
                // to the series.
                var series = AreaSeriesBuilder(chartDatas, mainColor, secondColor);

                self.Series.Add(series);
            }

            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                // The zoom window depends on the rendered series, so on tablets it is applied in
                // the SeriesRendered handler rather than here.
                self.RegisterSeriesRendered();
            }
        }

        /// <summary>
        /// Removing before adding keeps a single subscription even though every ItemsSource change
        /// on a tablet calls this method.
        /// </summary>
        private void RegisterSeriesRendered()
        {
            SeriesRendered -= Self_SeriesRendered;
            SeriesRendered += Self_SeriesRendered;
        }

        /// <summary>
        /// Pans the tablet x axis to a window around PivotModel after rendering; it does nothing
        /// when no pivot was chosen.
        /// </summary>
        private void Self_SeriesRendered(object sender, EventArgs e)
        {
            var self = sender as ByMeLineChart;
            if (self?.PivotModel == null)
            {
                return;
            }

            // ZoomByRange is queued on the main thread so it runs after the current render pass
            // has finished.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (self.DateTimeAxisFrequency)
                {
                    case DateTimeAxisFrequency.Day:
                        // Day view: the first render stores pivot minus 7 hours. While the pivot
                        // gives the same start, the window is 15 hours (-7 h to +8 h); any other
                        // pivot gets a 30-hour window (-14 h to +16 h).
                        var min = self.PivotModel.Date.AddHours(-7);
                        if (self._firstHourViewMin == DateTime.MaxValue)
                        {
                            self._firstHourViewMin = min;
                        }

                        if (min == self._firstHourViewMin)
                        {
                            self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                                self.PivotModel.Date.AddHours(-7),
                                self.PivotModel.Date.AddHours(8));
                        }
                        else
                        {
                            self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                                self.PivotModel.Date.AddHours(-14),
                                self.PivotModel.Date.AddHours(16));
                        }


                        break;
                    // Week view always shows 20 days centred on the pivot.
                    case DateTimeAxisFrequency.Week:
                        self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                            self.PivotModel.Date.AddDays(-10), self.PivotModel.Date.AddDays(10));
                        break;
                    case DateTimeAxisFrequency.Month:
                        // Month view follows the Day logic in days: 15 days (-7 to +8) while the
                        // pivot matches the first stored start, otherwise 30 days (-14 to +16).
                        var minDateInMonth = self.PivotModel.Date.AddDays(-7);
                        if (self._firstDayInMonthMin == DateTime.MaxValue)
                        {
                            self._firstDayInMonthMin = minDateInMonth;
                        }

                        if (minDateInMonth == self._firstDayInMonthMin)
                        {
                            self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                                self.PivotModel.Date.AddDays(-7),
                                self.PivotModel.Date.AddDays(8));
                        }
                        else
                        {
                            self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                                self.PivotModel.Date.AddDays(-14),
                                self.PivotModel.Date.AddDays(16));
                        }

                        break;
                    // Year view shows 30 months centred on the pivot.
                    case DateTimeAxisFrequency.Year:
                        self.slideAxisBehaviours.ZoomByRange(_dateTimeAxis,
                            self.PivotModel.Date.AddMonths(-15),
                            self.PivotModel.Date.AddMonths(15));
                        break;
                }
            });
        }

        /// <summary>
        ///     Set min and max values of the chart
        /// </summary>
        /// <param name="values">Values of the collection items</param>
        private void SetMinAndMaxValues(
            IEnumerable<(List<ChartDataModel> Data, SKColor MainColor, SKColor SecondColor)>
                values)
        {
            //set min and max for values in the y axis
            var sortedData = values
                .SelectMany(series => series.Data)
                .ToList()
                .OrderBy(dataModel => dataModel.Value).ToList();

            // With no points the current bounds are kept, so an empty chart reuses the previous y
            // range (0 to 0 before any data).
            if (sortedData.Count <= 0)
                return;

            var firstElementByValue = sortedData.FirstOrDefault();
            var lastElementByValue = sortedData.LastOrDefault();

            if (firstElementByValue != null && lastElementByValue != null)
            {
                // Only the smallest and largest values matter; the list is sorted by Value, so
                // they are its ends.
                ComputeYBounds(firstElementByValue.Value, lastElementByValue.Value);
            }
        }

        /// <summary>
        /// Computes one padding value and applies it to both ends, rounding each bound outward.
        /// </summary>
        private void ComputeYBounds(double lowerValue, double upperValue)
        {
            double deltaBound = ComputeDeltaYBound(lowerValue, upperValue);

            ComputeMinYBound(lowerValue, deltaBound);
            ComputeMaxYBound(upperValue, deltaBound);
        }

        /// <summary>
        /// Padding is a quarter of the top value when all values are positive, otherwise a quarter
        /// of the full spread. For example, 2..8 gives 2, and -3..5 gives 2.
        /// </summary>
        private static double ComputeDeltaYBound(double lowerValue, double upperValue)
        {
            //gap of the chart, just to separate a little bit the line form the top and bottom

            return lowerValue > 0 ? 0.25 * upperValue : 0.25 * (upperValue - lowerValue);
        }

        /// <summary>
        /// Non-negative data always pins the minimum to 0. Negative data is padded and floored: to
        /// hundredths above -0.1, to tenths above -1, otherwise to whole numbers. For example,
        /// lower -0.04 with delta 0.025 gives -0.065, which floors to -0.07, and -3 with delta 2
        /// gives -5.
        /// </summary>
        private void ComputeMinYBound(double lowerValue, double deltaBound)
        {
            var graphMinValueBound = lowerValue < 0 ? lowerValue - deltaBound : 0;

            // The floor stays at or below the padded value, so the lowest point never touches the
            // axis minimum.
            if (graphMinValueBound > -1)
            {
                if (graphMinValueBound > -0.1)
                {
                    graphMinValueBound = Math.Floor(graphMinValueBound * 100) / 100;
                }
                else
                {
                    graphMinValueBound = Math.Floor(graphMinValueBound * 10) / 10;
                }
            }
            else
            {
                graphMinValueBound = Math.Floor(graphMinValueBound);
            }

            MinYBoundOfTheChart = graphMinValueBound;
        }

        /// <summary>
        /// Adds the padding, then rounds up: to hundredths below 0.1, to tenths below 1, otherwise
        /// through ComputeCeiling. For example, 0.06 + 0.025 = 0.085 gives 0.09, and 8 + 2 = 10
        /// stays 10.
        /// </summary>
        private void ComputeMaxYBound(double upperValue, double deltaBound)
        {
            var graphMaxValueBound = upperValue + deltaBound;

            if (graphMaxValueBound < 1)
            {
                if (graphMaxValueBound < 0.1)
                {
                    graphMaxValueBound = Math.Ceiling(graphMaxValueBound * 100) /
                                         100;
                }
                else
                {
                    graphMaxValueBound = Math.Ceiling(graphMaxValueBound * 10) /
                                         10;
                }
            }
            else
            {
                // Only values of 1 or more reach this call, so ComputeCeiling works on the range
                // from 1 up to MinMultiplier here.
                graphMaxValueBound = ComputeCeiling(graphMaxValueBound);
            }

            MaxYBoundOfTheChart = graphMaxValueBound;
        }

        /// <summary>
        ///     Compute ceil of y values of the chart as a multiple of 2
        /// </summary>
        /// <param name="graphMaxValueBound"></param>
        /// <returns></returns>
        private double ComputeCeiling(double graphMaxValueBound)
        {
            if (graphMaxValueBound <= 0 || graphMaxValueBound >= MinMultiplier)
                return graphMaxValueBound;

            graphMaxValueBound *= 10;
            graphMaxValueBound = Math.Ceiling(graphMaxValueBound);

            // The modulo runs on an already whole number of tenths, so adding one is enough to
            // reach the next even tenth.
            if (graphMaxValueBound % MinMultiplier != 0)
                graphMaxValueBound += 1;
            graphMaxValueBound /= 10;

            return graphMaxValueBound;
        }

        /// <summary>
        /// Reads the device's date and hour settings once, then sets up layout and behaviors;
        /// nothing here depends on ItemsSource or the frequency.
        /// </summary>
        public ByMeLineChart()
        {
            // DateTime.MaxValue marks the tablet window starts as not yet recorded;
            // Self_SeriesRendered replaces them on its first run.
            _firstHourViewMin = DateTime.MaxValue;
            _firstDayInMonthMin = DateTime.MaxValue;

            // The realm is opened only to read device info and is disposed right after LabelFormat
            // is built.
            var realm = ByMeRealmProvider.GetRealm(false);
            var deviceInfo = Queries.GetDeviceInfo(realm).FirstOrDefault();

            var dateFormat = "dd/MM/yyyy";
            var hourFormat = "HH:mm";

            if (deviceInfo != null)
            {
                // A stored value of 0 selects day-first dates and 24-hour time; any other value
                // selects month-first dates and 12-hour time with an AM/PM marker. Without device
                // info the day-first, 24-hour defaults stay.
                dateFormat = deviceInfo.DateFormat == 0 ? "dd/MM/yyyy" : "MM/dd/yyyy";
                hourFormat = deviceInfo.HourFormat == 0 ? "HH:mm" : "hh:mm tt";
            }

            LabelFormat = $"{dateFormat} {hourFormat}";

            // Disposal happens after the query results are no longer read; deviceInfo is not used
            // past this point.
            realm.TryDispose();

            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = UIHelper.DarkGray;

            CustomTrackballBehavior = new CustomTrackballBehavior();
            ChartBehaviors.Add(CustomTrackballBehavior);

            CustomZoomPanBehaviours = new CustomZoomPanBehaviours();
            ChartBehaviors.Add(CustomZoomPanBehaviours);

            // The pan-only behavior exists only on tablets; elsewhere slideAxisBehaviours stays
            // null, and only tablet code paths use it.
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                slideAxisBehaviours = new ChartZoomPanBehavior
                {
                    EnablePanning = true,
                    EnableZooming = false,
                    EnableDoubleTap = false,
                    EnableSelectionZooming = false
                };
                ChartBehaviors.Add(slideAxisBehaviours);
            }
        }

        /// <summary>
        ///     the label component with combination of max and min values
        /// </summary>
        /// <param name="lastDateOfSerie"></param>
        /// <param name="mainColor"></param>
        /// <param name="secondColor"></param>
        /// <returns></returns>
        private static DataTemplate ChartDataMarkerLabelTemplateBuilder(DateTime lastDateOfSerie,
            SKColor mainColor,
            SKColor secondColor)
        {
            return new DataTemplate(() =>
            {
                var contentView = new ByMeContentView();

                contentView.SetBinding(IsVisibleProperty, new Binding("Date", BindingMode.OneWay,
                    new DateToBoolConverter(),
                    lastDateOfSerie));

                var canvasView = new SKCanvasView();

                canvasView.PaintSurface += (s, a) =>
                {
                    var surface = a.Surface;
                    var canvas = surface.Canvas;

                    var info = a.Info;

                    using (var paint = new SKPaint())
                    {
                        var height = info.Height;
                        // Both centre coordinates use half the height. For a 70 px canvas: centre
                        // (35, 35), radiusBorder 20, radius 15, stroke width 5, inner gradient
                        // radius 9.375.
                        var fitToCanvas = (float)height / 2;

                        // Borders
                        paint.Color = UIHelper.DarkGray.ToSKColor();
                        paint.IsAntialias = true;
                        paint.IsDither = true;

                        var radiusBorder = (float)height / 3.5f;
                        var radius = radiusBorder * 0.75f;

                        // Draw the extra cut part
                        canvas.DrawCircle(fitToCanvas, fitToCanvas, radius, paint);

                        // if a stroke is needed

                        paint.Color = mainColor;
                        // Second pass redraws the same circle as a ring in mainColor, with a
                        // stroke a quarter of radiusBorder wide.
                        paint.IsStroke = true;

                        var strokeWidth = radiusBorder * 0.25f;
                        paint.StrokeWidth = strokeWidth;

                        paint.Color = mainColor;
                        canvas.DrawCircle(fitToCanvas, fitToCanvas, radius, paint);

                        //second draw for gradient

                        paint.IsStroke = false;

                        var topBottomGradient = new SKColor[]
                        {
                            mainColor,
                            secondColor
                        };

                        var topPoint = new SKPoint(fitToCanvas, 0);
                        var bottomPoint = new SKPoint(fitToCanvas, height);

                        // A null positions array spreads the two colors evenly; Clamp repeats the
                        // edge colors outside the two points.
                        paint.Shader = SKShader.CreateLinearGradient(
                            topPoint,
                            bottomPoint,
                            topBottomGradient, // array of color values
                            null, // no need for color positions
                            SKShaderTileMode.Clamp); // shader tile mode

                        paint.Style = SKPaintStyle.Fill; // set to "fill"

                        canvas.DrawCircle(fitToCanvas, fitToCanvas, radius / 1.6f, paint);
                    }
                };


                contentView.Content = canvasView;

                return contentView;
            });
        }

        /// <summary>
        ///     Builder for area series, this is the single line in the graph
        /// </summary>
        /// <param name="data"></param>
        /// <param name="mainColor"></param>
        /// <param name="secondColor"></param>
        /// <returns></returns>
        private static AreaSeries AreaSeriesBuilder(IReadOnlyCollection<ChartDataModel> data,
            SKColor mainColor, SKColor secondColor)
        {
            // ItemsSource must expose Date and Value, the binding paths below. An empty list
            // yields the default date for the marker template.
            var areaSeries = new AreaSeries
            {
                ItemsSource = data,
                XBindingPath = "Date",
                YBindingPath = "Value",
                DataMarker = new ChartDataMarker
                {
                    MarkerType = DataMarkerType.None,
                    ShowMarker = false,
                    ShowLabel = true,
                    LabelStyle = new DataMarkerLabelStyle
                    {
                        LabelPosition = DataMarkerLabelPosition.Center
                    },
                    LabelTemplate =
                        ChartDataMarkerLabelTemplateBuilder(data.Select(date => date.Date).DefaultIfEmpty().Max(), mainColor,
                            secondColor)
                },
                StrokeColor = mainColor.ToFormsColor(),
                ColorModel = new ChartColorModel
                {
                    Palette = ChartColorPalette.Custom,
                    CustomGradientColors = new ChartGradientColorCollection
                    {
                        new ChartGradientColor
                        {
                            // Vertical gradient along x = 0.5 from relative y 1 to y 0. It goes
                            // from fully transparent mainColor at offset 0 to half-opaque (alpha
                            // 128) at offset 0.2 and holds that color for the rest of the span.
                            StartPoint = new Point(0.5, 1),
                            EndPoint = new Point(0.5, 0),
                            GradientStops = new ChartGradientStopCollection
                            {
                                new ChartGradientStop
                                {
                                    Color = mainColor.WithAlpha(0).ToFormsColor(),
                                    Offset = 0
                                },
                                new ChartGradientStop
                                {
                                    Color = mainColor.WithAlpha(128).ToFormsColor(),
                                    Offset = 0.2f
                                }
                            }
                        }
                    }
                },
                ShowTrackballInfo = true,
                TrackballLabelTemplate = TooltipDataTemplateBuilder()
            };

            return areaSeries;
        }


        /// <summary>
        /// Trackball label template: a coral disc of fixed radius 50, centred at half the canvas
        /// height (integer division) on both axes.
        /// </summary>
        private static DataTemplate TooltipDataTemplateBuilder()
        {
            return new DataTemplate(() =>
                {
                    var canvasView = new SKCanvasView();

                    canvasView.PaintSurface += (s, a) =>
                    {
                        var surface = a.Surface;
                        var canvas = surface.Canvas;
                        var info = a.Info;

                        using (var paint = new SKPaint())
                        {
                            paint.Color = SKColors.Coral;
                            canvas.DrawCircle(info.Height / 2, info.Height / 2, 50, paint);
                        }
                    };

                    return canvasView;
                }
            );
        }


        /// <summary>
        /// Creates a fresh date axis with no grid lines or ticks, daily intervals over the current
        /// month and labels in LabelFormat; the frequency setters then overwrite its range and
        /// interval type.
        /// </summary>
        private DateTimeAxis DateTimeAxisBuilder()
        {
            var dateTimeAxis = new DateTimeAxis
            {
                ShowMajorGridLines = false,
                ShowMinorGridLines = false,
                MajorTickStyle = new ChartAxisTickStyle { TickSize = 0 },
                MinorTickStyle = new ChartAxisTickStyle { TickSize = 0 },
                IntervalType = DateTimeIntervalType.Days,
                Interval = 1,
                Minimum = DateTime.Today.FirstDayOfMonth(),
                Maximum = DateTime.Today.LastDayOfMonth(),
                LabelStyle = new ChartAxisLabelStyle
                {
                    LabelFormat = LabelFormat
                }
            };

            return dateTimeAxis;
        }

        /// <summary>
        /// Detaches the old axis, builds a new one, fits it to the earliest data date for the
        /// current frequency, and attaches it. Only the minimum date from GetMinAndMaxDateInXAxis
        /// is used.
        /// </summary>
        private void SetDateTimeAxis()
        {
            PrimaryAxis = null;

            var (minDateValue, _) = GetMinAndMaxDateInXAxis();

            _dateTimeAxis = DateTimeAxisBuilder();

            // A frequency outside these four cases keeps the builder's current-month range and
            // attaches no label handler.
            switch (DateTimeAxisFrequency)
            {
                case DateTimeAxisFrequency.Day:
                    SetDayDateTimeAxis(minDateValue);
                    break;
                case DateTimeAxisFrequency.Week:
                    SetWeekDateTimeAxis(minDateValue);
                    break;
                case DateTimeAxisFrequency.Month:
                    SetMonthDateTimeAxis(minDateValue);
                    break;
                case DateTimeAxisFrequency.Year:
                    SetYearDateTimeAxis(minDateValue);
                    break;
            }

            PrimaryAxis = _dateTimeAxis;
        }

        /// <summary>
        /// Day range runs from midnight of the earliest date to 01:00 of the next day (25 hours),
        /// with hourly intervals and no automatic re-intervaling on zoom.
        /// </summary>
        private void SetDayDateTimeAxis(DateTime minDateValue)
        {
            _dateTimeAxis.Minimum = minDateValue.Date;
            _dateTimeAxis.Maximum = minDateValue.Date.AddHours(25);
            _dateTimeAxis.IntervalType = DateTimeIntervalType.Hours;
            _dateTimeAxis.EnableAutoIntervalOnZooming = false;

            // On tablets overlapping labels are hidden, and auto-scrolling in hours starts from
            // the axis start.
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                _dateTimeAxis.LabelsIntersectAction = AxisLabelsIntersectAction.Hide;
                _dateTimeAxis.AutoScrollingDeltaType = DateTimeDeltaType.Hours;
                _dateTimeAxis.AutoScrollingMode = ChartAutoScrollingMode.Start;
            }

            SetDateTimeAxisLabelCreatedDayHandler();
        }

        /// <summary>
        /// Rewrites hourly labels as two-digit hours. The current hour of today turns yellow; the
        /// label one hour before Maximum (next-day midnight) reads 24; the labels at Maximum and
        /// Minimum are blanked. Labels that do not parse with LabelFormat are left as they are.
        /// </summary>
        private void SetDateTimeAxisLabelCreatedDayHandler()
        {
            if (_labelDateTimeAxisEventHandler != null)
            {
                _dateTimeAxis.LabelCreated -= _labelDateTimeAxisEventHandler;
            }

            _labelDateTimeAxisEventHandler = (s, e) =>
            {
                if (DateTime.TryParseExact(e.LabelContent, LabelFormat, CultureInfo.CurrentCulture,
                    DateTimeStyles.None, out var valueLabel))
                {
                    e.LabelContent = valueLabel.ToString("HH");

                    // Conditions are checked in order, so a label matching the current hour is
                    // only recolored and never blanked or renamed.
                    if (valueLabel.Date == DateTime.Now.Date &&
                        valueLabel.Hour == DateTime.Now.Hour)
                    {
                        e.LabelStyle = new ChartAxisLabelStyle
                        {
                            TextColor = UIHelper.Yellow
                        };
                    }
                    else if (valueLabel.AddHours(1) == _dateTimeAxis.Maximum)
                    {
                        e.LabelContent = 24.ToString();
                    }
                    else if (valueLabel == _dateTimeAxis.Maximum)
                    {
                        e.LabelContent = string.Empty;
                    }
                    else if (valueLabel == _dateTimeAxis.Minimum)
                    {
                        e.LabelContent = string.Empty;
                    }
                }
            };

            _dateTimeAxis.LabelCreated += _labelDateTimeAxisEventHandler;
        }

        /// <summary>
        /// Week range runs from the date returned by FirstDayOfWeek up to one day after the one
        /// returned by LastDayOfWeek, with daily intervals.
        /// </summary>
        private void SetWeekDateTimeAxis(DateTime minDateValue)
        {
            _dateTimeAxis.Minimum = minDateValue.Date.FirstDayOfWeek();
            _dateTimeAxis.Maximum = minDateValue.Date.LastDayOfWeek().AddDays(1);

            _dateTimeAxis.IntervalType = DateTimeIntervalType.Days;
            _dateTimeAxis.EnableAutoIntervalOnZooming = false;

            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                _dateTimeAxis.LabelsIntersectAction = AxisLabelsIntersectAction.Hide;
                _dateTimeAxis.AutoScrollingDeltaType = DateTimeDeltaType.Days;
                _dateTimeAxis.AutoScrollingMode = ChartAutoScrollingMode.Start;
            }

            SetDateTimeAxisLabelCreatedWeekHandler();
        }

        /// <summary>
        /// Rewrites daily labels as upper-cased abbreviated day names in the current culture.
        /// Today's label turns yellow, and the label at Maximum, the extra day added by
        /// SetWeekDateTimeAxis, is blanked.
        /// </summary>
        private void SetDateTimeAxisLabelCreatedWeekHandler()
        {
            if (_labelDateTimeAxisEventHandler != null)
            {
                _dateTimeAxis.LabelCreated -= _labelDateTimeAxisEventHandler;
            }

            _labelDateTimeAxisEventHandler = (s, e) =>
            {
                if (DateTime.TryParseExact(e.LabelContent, LabelFormat, CultureInfo.CurrentCulture,
                    DateTimeStyles.None, out var valueLabel))
                {
                    e.LabelContent = valueLabel.ToString("ddd").ToUpper();

                    // Exact equality with DateTime.Today matches only a label whose parsed time is
                    // midnight.
                    if (valueLabel == DateTime.Today)
                    {
                        e.LabelStyle = new ChartAxisLabelStyle
                        {
                            TextColor = UIHelper.Yellow
                        };
                    }
                    else if (valueLabel == _dateTimeAxis.Maximum)
                    {
                        e.LabelContent = string.Empty;
                    }
                }
            };

            _dateTimeAxis.LabelCreated += _labelDateTimeAxisEventHandler;
        }

        /// <summary>
        /// Month range runs from the date returned by FirstDayOfMonth up to one day after the one
        /// returned by LastDayOfMonth, with daily intervals.
        /// </summary>
        private void SetMonthDateTimeAxis(DateTime minDateValue)
        {
            _dateTimeAxis.Minimum = minDateValue.Date.FirstDayOfMonth();
            _dateTimeAxis.Maximum = minDateValue.Date.LastDayOfMonth().AddDays(1);

            _dateTimeAxis.IntervalType = DateTimeIntervalType.Days;
            _dateTimeAxis.EnableAutoIntervalOnZooming = false;

            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                _dateTimeAxis.LabelsIntersectAction = AxisLabelsIntersectAction.Hide;
                _dateTimeAxis.AutoScrollingDeltaType = DateTimeDeltaType.Days;
                _dateTimeAxis.AutoScrollingMode = ChartAutoScrollingMode.Start;
            }

            SetDateTimeAxisLabelCreatedMonthHandler();
        }

        /// <summary>
        /// Rewrites daily labels as two-digit day numbers. Today turns yellow, the extra day at
        /// Maximum is blanked, and Sundays turn white; today is recolored even when it falls on a
        /// Sunday.
        /// </summary>
        private void SetDateTimeAxisLabelCreatedMonthHandler()
        {
            if (_labelDateTimeAxisEventHandler != null)
            {
                _dateTimeAxis.LabelCreated -= _labelDateTimeAxisEventHandler;
            }

            _labelDateTimeAxisEventHandler = (s, e) =>
            {
                if (DateTime.TryParseExact(e.LabelContent, LabelFormat, CultureInfo.CurrentCulture,
                    DateTimeStyles.None, out var valueLabel))
                {
                    e.LabelContent = valueLabel.ToString("dd");

                    if (valueLabel == DateTime.Today)
                    {
                        e.LabelStyle = new ChartAxisLabelStyle
                        {
                            TextColor = UIHelper.Yellow
                        };
                    }
                    else if (valueLabel == _dateTimeAxis.Maximum)
                    {
                        e.LabelContent = string.Empty;
                    }
                    else if (valueLabel.DayOfWeek == DayOfWeek.Sunday)
                    {
                        e.LabelStyle = new ChartAxisLabelStyle
                        {
                            TextColor = Color.White
                        };
                    }
                }
            };

            _dateTimeAxis.LabelCreated += _labelDateTimeAxisEventHandler;
        }

        /// <summary>
        /// Year range is padded outward: one month minus one day before the FirstDayOfYear result,
        /// and one month minus one day after the LastDayOfYear result, with monthly intervals.
        /// </summary>
        private void SetYearDateTimeAxis(DateTime minDateValue)
        {
            _dateTimeAxis.Minimum = minDateValue.Date.FirstDayOfYear().AddMonths(-1).AddDays(1);
            _dateTimeAxis.Maximum = minDateValue.Date.LastDayOfYear().AddMonths(1).AddDays(-1);
            _dateTimeAxis.IntervalType = DateTimeIntervalType.Months;
            _dateTimeAxis.EnableAutoIntervalOnZooming = false;
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                _dateTimeAxis.LabelsIntersectAction = AxisLabelsIntersectAction.Hide;
                _dateTimeAxis.AutoScrollingDeltaType = DateTimeDeltaType.Months;
                _dateTimeAxis.AutoScrollingMode = ChartAutoScrollingMode.Start;
            }

            SetDateTimeAxisLabelCreatedYearHandler();
        }

        /// <summary>
        /// Rewrites monthly labels as two-digit month numbers. The current month of the current
        /// year turns yellow, and any label in the same month and year as Maximum is blanked, as is
        /// a label exactly at Minimum.
        /// </summary>
        private void SetDateTimeAxisLabelCreatedYearHandler()
        {
            if (_labelDateTimeAxisEventHandler != null)
            {
                _dateTimeAxis.LabelCreated -= _labelDateTimeAxisEventHandler;
            }

            _labelDateTimeAxisEventHandler = (s, e) =>
            {
                if (DateTime.TryParseExact(e.LabelContent, LabelFormat, CultureInfo.CurrentCulture,
                    DateTimeStyles.None, out var valueLabel))
                {
                    e.LabelContent = valueLabel.ToString("MM");

                    if (valueLabel.Month == DateTime.Today.Month &&
                        valueLabel.Year == DateTime.Now.Year)
                    {
                        e.LabelStyle = new ChartAxisLabelStyle
                        {
                            TextColor = UIHelper.Yellow
                        };
                    }
                    else if (valueLabel.Month == _dateTimeAxis.Maximum.Value.Month
                             && valueLabel.Year == _dateTimeAxis.Maximum.Value.Year)
                    {
                        e.LabelContent = string.Empty;
                    }
                    else if (valueLabel == _dateTimeAxis.Minimum)
                    {
                        e.LabelContent = string.Empty;
                    }
                }
            };

            _dateTimeAxis.LabelCreated += _labelDateTimeAxisEventHandler;
        }

        /// <summary>
        /// Builds a fresh y axis from the computed bounds with no range padding, so the bounds set
        /// by ComputeYBounds are the exact axis ends, and edge labels are always shown.
        /// </summary>
        private void SetNumericalAxis()
        {
            _numericalAxis = new NumericalAxis
            {
                ShowMajorGridLines = false,
                ShowMinorGridLines = false,
                MajorTickStyle = new ChartAxisTickStyle { TickSize = 0 },
                MinorTickStyle = new ChartAxisTickStyle { TickSize = 0 },
                RangePadding = NumericalPadding.None,
                Minimum = MinYBoundOfTheChart,
                Maximum = MaxYBoundOfTheChart,
                EdgeLabelsVisibilityMode = EdgeLabelsVisibilityMode.AlwaysVisible
            };

            // The handler is attached before the axis is assigned, so the labels from its first
            // layout are already rewritten.
            SetNumericalAxisLabelCreatedHandler();

            SecondaryAxis = _numericalAxis;

            SetZeroLevelSeparatonLine();
        }

        /// <summary>
        /// Replaces the label whose text equals VisibleMaximum as a string with SecondaryAxisTitle
        /// in bold white; on iOS every label is first reformatted from its position in the current
        /// culture.
        /// </summary>
        private void SetNumericalAxisLabelCreatedHandler()
        {
            if (_labelNumericalAxisEventHandler != null)
            {
                _numericalAxis.LabelCreated -= _labelNumericalAxisEventHandler;
            }

            _labelNumericalAxisEventHandler = (s, e) =>
            {
                if (DeviceInfoMobile.IsIOS)
                {
                    e.LabelContent = e.Position.ToString(CultureInfo.CurrentCulture);
                }

                // Matching is by string, so the top label is found only when its text is formatted
                // the same way as VisibleMaximum.ToString().
                if (e.LabelContent == _numericalAxis.VisibleMaximum.ToString())
                {
                    e.LabelContent = SecondaryAxisTitle;
                    e.LabelStyle = new ChartAxisLabelStyle
                    {
                        TextColor = Color.White,
                        FontAttributes = FontAttributes.Bold
                    };
                }
            };

            _numericalAxis.LabelCreated += _labelNumericalAxisEventHandler;
        }

        /// <summary>
        /// A nonzero minimum only arises from negative data, since non-negative data pins it to 0,
        /// so the line at y = 0 appears only when values go below zero.
        /// </summary>
        private void SetZeroLevelSeparatonLine()
        {
            if (MinYBoundOfTheChart != 0)
            {
                ChartAnnotations.Add(new HorizontalLineAnnotation
                {
                    StrokeColor = Color.FromHex("#FF424242"),
                    Y1 = 0
                });
            }
        }

        /// <summary>
        /// Returns the earliest and latest point dates across all series; with no ItemsSource or no
        /// points it falls back to 23:00 yesterday and midnight tonight.
        /// </summary>
        private (DateTime MinDate, DateTime MaxDate) GetMinAndMaxDateInXAxis()
        {
            var data = ItemsSource
                ?.SelectMany(chart => chart.Data)
                .ToList();

            var minX = DateTime.Today.AddHours(-1);
            var maxX = DateTime.Today.AddHours(24);

            if (data?.Count > 0)
            {
                minX = data.Min(chartDataModel => chartDataModel.Date);
                maxX = data.Max(chartDataModel => chartDataModel.Date);
            }

            return (minX, maxX);
        }

        /// <summary>
        /// Detaches the stored label handlers from the axes that are current at call time.
        /// </summary>
        public void Dispose()
        {
            if (_labelDateTimeAxisEventHandler != null)
            {
                _dateTimeAxis.LabelCreated -= _labelDateTimeAxisEventHandler;
            }

            if (_labelNumericalAxisEventHandler != null)
            {
                _numericalAxis.LabelCreated -= _labelNumericalAxisEventHandler;
            }
        }
    }
}
