/*
 * A native Syncfusion line annotation that mirrors a Forms LineAnnotation and draws itself as a
 * vertical line with a two-colour gradient. After construction with the chart and two colours,
 * PopulateCustomAnnotationFromLineAnnotation copies the Forms coordinates, stroke width and unit.
 * It also registers this object with the renderer as the Forms annotation's native counterpart and
 * subscribes to its PropertyChanged. Later Forms edits then reach the native properties through
 * FormsAnnotation_PropertyChanged. Draw reads the internal AnnotationRect by reflection on every
 * pass, so it depends on the base class having already computed that rectangle.
 */
using Android.Graphics;
using Com.Syncfusion.Charts;
using SkiaSharp;
using Path = Android.Graphics.Path;
using PointF = Android.Graphics.PointF;
using RectF = System.Drawing.RectangleF;


using System;
using Android.Views;
using Syncfusion.SfChart.XForms.Droid;

namespace AndroidLibrary.LineAnnotationManager
{
	/// <summary>
	/// Custom Implementation for the Line annotation
	/// </summary>
	public class CustomAnnotation : LineAnnotation
	{
		#region Fields
		/// <summary>
		/// Used only to read the display density that scales the stroke width in Draw.
		/// </summary>
		private readonly SfChart _chart;
		private readonly Color _color1;
		private readonly Color _color2;
		#endregion

		#region constructor
		private CustomAnnotation(SfChart sfChart)
		{
			_chart = sfChart;
		}

		public CustomAnnotation(SfChart sfChart, Color color1, Color color2) : this(sfChart)
		{
			_color1 = color1;
			_color2 = color2;
		}

		#endregion

		#region Properties
		private Syncfusion.SfChart.XForms.LineAnnotation _formsAnnotation;
		/// <summary>
		/// Assigning this also subscribes to the Forms annotation's PropertyChanged, so later edits
		/// on the Forms side flow into this native object.
		/// </summary>
		private Syncfusion.SfChart.XForms.LineAnnotation FormsAnnotation
		{
			get => _formsAnnotation;
            set
			{
				_formsAnnotation = value;
				_formsAnnotation.PropertyChanged += FormsAnnotation_PropertyChanged;
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// Method to convert LineAnnotation to CustomAnnotation
		/// </summary>
		public void PopulateCustomAnnotationFromLineAnnotation(Syncfusion.SfChart.XForms.LineAnnotation formAnnotation)
		{
			X1 = formAnnotation.X1;
			Y1 = formAnnotation.Y1;
			X2 = formAnnotation.X2;
			Y2 = formAnnotation.Y2;
			StrokeWidth = (float)formAnnotation.StrokeWidth;
			// Any Forms unit other than Axis becomes Pixel.
			CoordinateUnit = formAnnotation.CoordinateUnit == Syncfusion.SfChart.XForms.ChartCoordinateUnit.Axis ? ChartCoordinateUnit.Axis : ChartCoordinateUnit.Pixel;
			FormsAnnotation = formAnnotation;
			// Registers this object with the renderer against the Forms annotation, so lookups of
			// the native counterpart for that Forms object return this instance.
			SfChartRenderer.SetNativeObject(typeof(Syncfusion.SfChart.XForms.LineAnnotation), formAnnotation, this);
            // Sets the non-public FormsChartAnnotation property of the base LineAnnotation to the
            // Forms object.
            SfChartRenderer.SetInternalProperty(typeof(LineAnnotation), this, "FormsChartAnnotation", formAnnotation);
		}
		private void FormsAnnotation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only the coordinates, axis names and unit are mirrored. Other property names, such
			// as StrokeWidth, are ignored after the first populate.
			switch (e.PropertyName)
			{
				case "X1":
					X1 = FormsAnnotation.X1;
					break;
				case "Y1":
					Y1 = FormsAnnotation.Y1;
					break;
				case "X2":
					X2 = FormsAnnotation.X2;
					break;
				case "Y2":
					Y2 = FormsAnnotation.Y2;
					break;
				case "XAxisName":
					XAxisName = FormsAnnotation.XAxisName;
					break;
				case "YAxisName":
					YAxisName = FormsAnnotation.YAxisName;
					break;
				case "CoordinateUnit":
					CoordinateUnit = FormsAnnotation.CoordinateUnit == Syncfusion.SfChart.XForms.ChartCoordinateUnit.Axis ? ChartCoordinateUnit.Axis : ChartCoordinateUnit.Pixel;
					break;
			}
		}

		/// <summary>
		/// Reads a non-public instance property by reflection. If no such property exists,
		/// GetProperty returns null and the GetValue call throws a NullReferenceException.
		/// </summary>
		internal static object GetInternaProperty(Type type, string propertyName, object value)
		{
			return type.GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(value);
		}

		#endregion
		
		#region Overridden Method
		protected override void Draw(Canvas context)
		{
			// The gradient runs from index 0 at the top to index 1 at the bottom, so _color2 is
			// drawn at the top and _color1 at the bottom. The null positions array spreads the two
			// colours evenly.
			int[] colors = {(int)_color2, (int)_color1}; 
			var annotationRect = (RectF)GetInternaProperty(typeof(LineAnnotation), "AnnotationRect", this);
			// A NaN Y leaves the line without a vertical position. Returning before Save keeps the
			// Save and Restore calls balanced.
			if (double.IsNaN(Y1) || double.IsNaN(Y2))
			{
				return;
			}

			context.Save();

			var paint = new Paint { AntiAlias = true };
			paint.SetStyle(Paint.Style.Stroke);
			if (StrokeDashArray != null)
			{
				paint.SetPathEffect(StrokeDashArray);
			}

			// StrokeWidth is scaled from dp to pixels, so a width of 2 at density 3 draws 6
			// pixels.
			paint.StrokeWidth = StrokeWidth * _chart.Context.Resources.DisplayMetrics.Density;
			// The gradient is purely vertical, so its x coordinate only needs to lie somewhere
			// inside the rectangle, and the colour depends on height alone.
			var pTop = new PointF(annotationRect.Left + annotationRect.Width*0.5f, annotationRect.Top);
			var pBottom = new PointF(annotationRect.Left + annotationRect.Width*0.5f, annotationRect.Top + annotationRect.Height);
			var lGrad = new LinearGradient(pTop.X, pTop.Y, pBottom.X, pBottom.Y, colors, null, Shader.TileMode.Clamp);
			
			paint.SetShader(lGrad);
			var path = new Path();
			// The line is stroked down the left edge of the rectangle, from its top to its bottom.
			path.MoveTo(annotationRect.Left, annotationRect.Top);
			path.LineTo(annotationRect.Left, annotationRect.Bottom);
			context.DrawPath(path, paint);
			context.Restore();
		}

		/// <summary>
		/// Left empty, so touches on this annotation trigger nothing here and the base handling is
		/// not called.
		/// </summary>
		protected override void OnTouchEvent(MotionEvent e)
		{
		}
		#endregion
	}
}
