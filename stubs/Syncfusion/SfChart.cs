// Stands in for Syncfusion.SfChart.XForms: a plain Forms chart view holding its axes, series, behaviours and
// annotations, mapping axis values to view points on its own size. No platform renderer draws it here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

// The host hands the chart's behaviours the touches its platform view would.
[assembly: InternalsVisibleTo("AndroidHost")]

namespace Syncfusion.SfChart.XForms
{
    public enum ChartCoordinateUnit { Pixel, Axis }
    public enum ChartAnnotationAlignment { Start, Center, End }
    public enum TrackballLabelDisplayMode { FloatAllPoints, GroupAllPoints, NearestPoint }
    public enum ChartTrackballActivationMode { LongPress, SingleTap, TouchMove, None }
    public enum DateTimeIntervalType { Auto, Milliseconds, Seconds, Minutes, Hours, Days, Months, Years }
    public enum DateTimeDeltaType { Auto, Milliseconds, Seconds, Minutes, Hours, Days, Months, Years }
    public enum AxisLabelsIntersectAction { None, MultipleRows, Hide }
    public enum ChartAutoScrollingMode { Start, End }
    public enum NumericalPadding { Auto, None, Normal, Additional, Round }
    public enum EdgeLabelsVisibilityMode { Default, AlwaysVisible, Visible }
    public enum DataMarkerType { None, Ellipse, Square }
    public enum DataMarkerLabelPosition { Auto, Inner, Center, Outer }
    public enum ChartColorPalette { Metro, Natural, Pineapple, Custom, None }

    /// <summary>Base of the chart's parts: values kept by name, with PropertyChanged raised on each change.</summary>
    public abstract class ChartElement : BindableObject
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The value set under the name; the first read keeps the fallback as the value.</summary>
        protected T Get<T>(T fallback = default, [CallerMemberName] string name = null)
        {
            if (!_values.TryGetValue(name, out var value))
                _values[name] = value = fallback;
            return (T)value;
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (_values.TryGetValue(name, out var old) && Equals(old, value))
                return;
            _values[name] = value;
            OnPropertyChanged(name);
        }
    }

    public class SfChart : View
    {
        public static readonly BindableProperty PrimaryAxisProperty =
            BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart));
        public static readonly BindableProperty SecondaryAxisProperty =
            BindableProperty.Create(nameof(SecondaryAxis), typeof(RangeAxisBase), typeof(SfChart));

        public SfChart()
        {
            ChartAnnotations.CollectionChanged += (s, e) =>
            {
                foreach (ChartAnnotation annotation in ChartAnnotations)
                    annotation.Chart = this;
            };
            ChartBehaviors.CollectionChanged += (s, e) =>
            {
                foreach (ChartBehavior behavior in ChartBehaviors)
                    behavior.Chart = this;
            };
        }

        public event EventHandler SeriesRendered;

        public ChartAxis PrimaryAxis
        {
            get => (ChartAxis)GetValue(PrimaryAxisProperty);
            set => SetValue(PrimaryAxisProperty, value);
        }

        public RangeAxisBase SecondaryAxis
        {
            get => (RangeAxisBase)GetValue(SecondaryAxisProperty);
            set => SetValue(SecondaryAxisProperty, value);
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();
        public ObservableCollection<ChartAnnotation> ChartAnnotations { get; } = new ObservableCollection<ChartAnnotation>();
        public ObservableCollection<ChartBehavior> ChartBehaviors { get; } = new ObservableCollection<ChartBehavior>();

        /// <summary>
        /// View coordinate of an axis value: across the width for the primary axis, up the height (from the
        /// bottom) for the secondary one, over the axis' visible range.
        /// </summary>
        public double ValueToPoint(ChartAxis axis, double value)
        {
            if (axis == null)
                return 0;
            var (start, end) = axis.GetVisibleRange();
            double span = end - start;
            double ratio = span == 0 ? 0 : (value - start) / span;
            return ReferenceEquals(axis, SecondaryAxis) ? Height * (1 - ratio) : Width * ratio;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0 && Series.Count > 0)
                SeriesRendered?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ChartAxisTickStyle : ChartElement
    {
        public double TickSize { get => Get(8d); set => Set(value); }
    }

    public class ChartLabelStyle : ChartElement
    {
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public double FontSize { get => Get(-1d); set => Set(value); }
        public FontAttributes FontAttributes { get => Get(FontAttributes.None); set => Set(value); }
        public string LabelFormat { get => Get<string>(); set => Set(value); }
    }

    public class ChartAxisLabelStyle : ChartLabelStyle
    {
    }

    public class ChartAxisLabelEventArgs : EventArgs
    {
        public ChartAxisLabelEventArgs(string labelContent, double position)
        {
            LabelContent = labelContent;
            Position = position;
        }

        public string LabelContent { get; set; }
        public double Position { get; }
        public ChartAxisLabelStyle LabelStyle { get; set; }
    }

    public abstract class ChartAxis : ChartElement
    {
        public event EventHandler<ChartAxisLabelEventArgs> LabelCreated;

        public bool ShowMajorGridLines { get => Get(true); set => Set(value); }
        public bool ShowMinorGridLines { get => Get(false); set => Set(value); }
        public ChartAxisTickStyle MajorTickStyle { get => Get(new ChartAxisTickStyle()); set => Set(value); }
        public ChartAxisTickStyle MinorTickStyle { get => Get(new ChartAxisTickStyle()); set => Set(value); }
        public ChartAxisLabelStyle LabelStyle { get => Get(new ChartAxisLabelStyle()); set => Set(value); }
        public AxisLabelsIntersectAction LabelsIntersectAction { get => Get(AxisLabelsIntersectAction.None); set => Set(value); }
        public EdgeLabelsVisibilityMode EdgeLabelsVisibilityMode { get => Get(EdgeLabelsVisibilityMode.Default); set => Set(value); }

        internal abstract (double Start, double End) GetVisibleRange();

        /// <summary>Lets the LabelCreated handlers rewrite the text of the label at the given value.</summary>
        public ChartAxisLabelEventArgs CreateLabel(string content, double position)
        {
            var args = new ChartAxisLabelEventArgs(content, position);
            LabelCreated?.Invoke(this, args);
            return args;
        }
    }

    public class CategoryAxis : ChartAxis
    {
        public int ItemCount { get; set; }

        internal override (double Start, double End) GetVisibleRange() => (0, Math.Max(0, ItemCount - 1));
    }

    public abstract class RangeAxisBase : ChartAxis
    {
        public double VisibleMinimum { get => Get(0d); protected set => Set(value); }
        public double VisibleMaximum { get => Get(1d); protected set => Set(value); }

        internal override (double Start, double End) GetVisibleRange() => (VisibleMinimum, VisibleMaximum);
    }

    public class NumericalAxis : RangeAxisBase
    {
        public NumericalPadding RangePadding { get => Get(NumericalPadding.Auto); set => Set(value); }
        public double? Minimum { get => Get<double?>(); set { Set(value); VisibleMinimum = value ?? 0; } }
        public double? Maximum { get => Get<double?>(); set { Set(value); VisibleMaximum = value ?? 1; } }
    }

    public class DateTimeAxis : RangeAxisBase
    {
        public DateTimeIntervalType IntervalType { get => Get(DateTimeIntervalType.Auto); set => Set(value); }
        public double Interval { get => Get(0d); set => Set(value); }
        public bool EnableAutoIntervalOnZooming { get => Get(true); set => Set(value); }
        public DateTimeDeltaType AutoScrollingDeltaType { get => Get(DateTimeDeltaType.Auto); set => Set(value); }
        public ChartAutoScrollingMode AutoScrollingMode { get => Get(ChartAutoScrollingMode.End); set => Set(value); }
        public DateTime? Minimum { get => Get<DateTime?>(); set { Set(value); VisibleMinimum = value?.ToOADate() ?? 0; } }
        public DateTime? Maximum { get => Get<DateTime?>(); set { Set(value); VisibleMaximum = value?.ToOADate() ?? 1; } }

        /// <summary>Shows only the given part of the axis.</summary>
        internal void ZoomTo(DateTime start, DateTime end)
        {
            VisibleMinimum = start.ToOADate();
            VisibleMaximum = end.ToOADate();
        }
    }

    public class ChartDataPoint : ChartElement
    {
        public ChartDataPoint(object xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        public object XValue { get => Get<object>(); set => Set(value); }
        public double YValue { get => Get(0d); set => Set(value); }
        public Color StrokeColor { get => Get(Color.Default); set => Set(value); }
    }

    public class DataMarkerLabelStyle : ChartLabelStyle
    {
        public DataMarkerLabelPosition LabelPosition { get => Get(DataMarkerLabelPosition.Auto); set => Set(value); }
    }

    public class ChartDataMarker : ChartElement
    {
        public DataMarkerType MarkerType { get => Get(DataMarkerType.Ellipse); set => Set(value); }
        public bool ShowMarker { get => Get(false); set => Set(value); }
        public bool ShowLabel { get => Get(true); set => Set(value); }
        public DataMarkerLabelStyle LabelStyle { get => Get(new DataMarkerLabelStyle()); set => Set(value); }
        public DataTemplate LabelTemplate { get => Get<DataTemplate>(); set => Set(value); }
    }

    public class ChartGradientStop
    {
        public Color Color { get; set; }
        public float Offset { get; set; }
    }

    public class ChartGradientStopCollection : List<ChartGradientStop>
    {
    }

    public class ChartGradientColor
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public ChartGradientStopCollection GradientStops { get; set; } = new ChartGradientStopCollection();
    }

    public class ChartGradientColorCollection : List<ChartGradientColor>
    {
    }

    public class ChartColorModel : ChartElement
    {
        public ChartColorPalette Palette { get => Get(ChartColorPalette.Metro); set => Set(value); }
        public ChartGradientColorCollection CustomGradientColors { get => Get<ChartGradientColorCollection>(); set => Set(value); }
    }

    public abstract class ChartSeries : ChartElement
    {
        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }
        public string XBindingPath { get => Get<string>(); set => Set(value); }
        public string YBindingPath { get => Get<string>(); set => Set(value); }
        public ChartDataMarker DataMarker { get => Get<ChartDataMarker>(); set => Set(value); }
        public ChartColorModel ColorModel { get => Get<ChartColorModel>(); set => Set(value); }
        public bool ShowTrackballInfo { get => Get(true); set => Set(value); }
        public DataTemplate TrackballLabelTemplate { get => Get<DataTemplate>(); set => Set(value); }
    }

    public class AreaSeries : ChartSeries
    {
        public Color StrokeColor { get => Get(Color.Default); set => Set(value); }
    }

    public abstract class ChartBehavior : ChartElement
    {
        public SfChart Chart { get; internal set; }

        protected internal virtual void OnTouchDown(float pointX, float pointY) { }
        protected internal virtual void OnTouchMove(float pointX, float pointY) { }
        protected internal virtual void OnTouchUp(float pointX, float pointY) { }
    }

    public class ChartTrackballBehavior : ChartBehavior
    {
        public TrackballLabelDisplayMode LabelDisplayMode { get => Get(TrackballLabelDisplayMode.FloatAllPoints); set => Set(value); }
        public ChartTrackballActivationMode ActivationMode { get => Get(ChartTrackballActivationMode.LongPress); set => Set(value); }

        protected internal virtual void DoubleTap(float pointX, float pointY) { }
    }

    public class ChartZoomPanBehavior : ChartBehavior
    {
        public bool EnablePanning { get => Get(true); set => Set(value); }
        public bool EnableZooming { get => Get(true); set => Set(value); }
        public bool EnableSelectionZooming { get => Get(true); set => Set(value); }
        public bool EnableDoubleTap { get => Get(true); set => Set(value); }

        public void ZoomByRange(DateTimeAxis axis, DateTime start, DateTime end) => axis.ZoomTo(start, end);
    }

    public abstract class ChartAnnotation : ChartElement
    {
        public SfChart Chart { get; internal set; }
        public ChartCoordinateUnit CoordinateUnit { get => Get(ChartCoordinateUnit.Axis); set => Set(value); }
        public object X1 { get => Get<object>(); set => Set(value); }
        public double Y1 { get => Get(0d); set => Set(value); }
        public string XAxisName { get => Get<string>(); set => Set(value); }
        public string YAxisName { get => Get<string>(); set => Set(value); }

        protected internal virtual void OnTouchDown(float pointX, float pointY) { }
    }

    public abstract class ShapeAnnotation : ChartAnnotation
    {
        public object X2 { get => Get<object>(); set => Set(value); }
        public double Y2 { get => Get(0d); set => Set(value); }
        public Color FillColor { get => Get(Color.Default); set => Set(value); }
        public Color StrokeColor { get => Get(Color.Default); set => Set(value); }
        public double StrokeWidth { get => Get(1d); set => Set(value); }
    }

    public class LineAnnotation : ShapeAnnotation
    {
    }

    public class VerticalLineAnnotation : LineAnnotation
    {
    }

    public class HorizontalLineAnnotation : LineAnnotation
    {
    }

    public class ChartAnnotationLabelStyle : ChartLabelStyle
    {
        public ChartAnnotationAlignment HorizontalTextAlignment { get => Get(ChartAnnotationAlignment.Center); set => Set(value); }
    }

    public class TextAnnotation : ChartAnnotation
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public ChartAnnotationLabelStyle LabelStyle { get => Get(new ChartAnnotationLabelStyle()); set => Set(value); }
    }

    public class ViewAnnotation : ChartAnnotation
    {
        public View View { get => Get<View>(); set => Set(value); }
        public ChartAnnotationAlignment VerticalAlignment { get => Get(ChartAnnotationAlignment.Center); set => Set(value); }
        public ChartAnnotationAlignment HorizontalAlignment { get => Get(ChartAnnotationAlignment.Center); set => Set(value); }
    }
}
