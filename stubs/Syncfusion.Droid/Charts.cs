// Stands in for Syncfusion's Android chart (Com.Syncfusion.Charts) and the Forms renderer's registry of
// native objects (Syncfusion.SfChart.XForms.Droid.SfChartRenderer): annotations keep their values and
// area, behaviours draw onto the canvas they are given. Nothing is shown.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Views;
using RectF = System.Drawing.RectangleF;

namespace Com.Syncfusion.Charts
{
    public enum ChartCoordinateUnit { Pixel, Axis }

    public partial class SfChart : ViewGroup
    {
        public SfChart(Context context) : base(context) { }
        public IList<ChartAnnotation> Annotations { get; } = new List<ChartAnnotation>();
    }

    public abstract partial class ChartAnnotation : Java.Lang.Object
    {
        protected virtual void Draw(Canvas canvas) { }
        protected virtual void OnTouchEvent(MotionEvent e) { }
        public void DrawOn(Canvas canvas) => Draw(canvas);
        public void Touch(MotionEvent e) => OnTouchEvent(e);
    }

    public partial class LineAnnotation : ChartAnnotation
    {
        public object X1 { get; set; }
        public double Y1 { get; set; } = double.NaN;
        public object X2 { get; set; }
        public double Y2 { get; set; } = double.NaN;
        public float StrokeWidth { get; set; } = 1f;
        public ChartCoordinateUnit CoordinateUnit { get; set; } = ChartCoordinateUnit.Axis;
        public string XAxisName { get; set; }
        public string YAxisName { get; set; }
        public PathEffect StrokeDashArray { get; set; }

        /// <summary>The area the annotation covers on the chart, in pixels, set when the chart lays it out.</summary>
        internal RectF AnnotationRect { get; set; }
        internal object FormsChartAnnotation { get; set; }

        public void Arrange(RectF area) => AnnotationRect = area;
    }

    public partial class VerticalLineAnnotation : LineAnnotation { }

    public partial class ChartTrackballBehavior : Java.Lang.Object
    {
        protected virtual void DrawLine(Canvas canvas, float valueX1, float valueX2, float valueY1, float valueY2)
        {
            var path = new Path();
            path.MoveTo(valueX1, valueY1);
            path.LineTo(valueX2, valueY2);
            canvas.DrawPath(path, new Paint { AntiAlias = true, StrokeWidth = 1f });
        }

        public void DrawTrackLine(Canvas canvas, float x1, float x2, float y1, float y2) => DrawLine(canvas, x1, x2, y1, y2);
    }
}

namespace Syncfusion.SfChart.XForms.Droid
{
    /// <summary>The renderer's link from each Forms chart element to its native object.</summary>
    public partial class SfChartRenderer
    {
        private static readonly ConditionalWeakTable<object, object> NativeObjects = new ConditionalWeakTable<object, object>();

        public static void SetNativeObject(Type formsType, object formsObject, object nativeObject)
        {
            NativeObjects.Remove(formsObject);
            NativeObjects.Add(formsObject, nativeObject);
        }

        public static object GetNativeObject(Type formsType, object formsObject)
            => formsObject != null && NativeObjects.TryGetValue(formsObject, out var native) ? native : null;

        public static void SetInternalProperty(Type type, object obj, string propertyName, object value)
            => type.GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                   ?.SetValue(obj, value);
    }
}
