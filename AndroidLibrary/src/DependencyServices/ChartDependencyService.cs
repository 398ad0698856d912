using System;
using Syncfusion.SfChart.XForms;
using Widgets.LineChartWidget;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.ChartDependencyService))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// What the trackball asks of the chart as laid out: whether a touch falls on its plot, the data
    /// point under a touch and the visible range of its value axis.
    /// </summary>
    public class ChartDependencyService : IChartDependencyService
    {
        public bool IsTouchedInPlotArea(float x, float y, SfChart chart)
            => x >= 0 && y >= 0 && x <= chart.Width && y <= chart.Height;

        /// <summary>
        /// The point of any series nearest the touch across the time axis (a category axis places
        /// points by their index); between points at the same place, the one nearest in value.
        /// Null when no series has points.
        /// </summary>
        public object GetNearestPoints(float pointX, float pointY, SfChart chart)
        {
            ChartDataPoint nearest = null;
            double bestX = double.MaxValue, bestY = double.MaxValue;
            foreach (var series in chart.Series)
            {
                if (series.ItemsSource == null)
                {
                    continue;
                }

                int index = 0;
                foreach (var item in series.ItemsSource)
                {
                    if (item is ChartDataPoint point)
                    {
                        double xValue = chart.PrimaryAxis is CategoryAxis ? index : point.XValue is DateTime date ? date.ToOADate() : Convert.ToDouble(point.XValue);
                        double dx = Math.Abs(chart.ValueToPoint(chart.PrimaryAxis, xValue) - pointX);
                        double dy = Math.Abs(chart.ValueToPoint(chart.SecondaryAxis, point.YValue) - pointY);
                        if (dx < bestX || (dx == bestX && dy < bestY))
                        {
                            nearest = point;
                            bestX = dx;
                            bestY = dy;
                        }
                    }
                    index++;
                }
            }
            return nearest;
        }

        public DoubleRange SecondaryVisibleRange(SfChart chart)
            => chart.SecondaryAxis == null ? default : new DoubleRange { Start = chart.SecondaryAxis.VisibleMinimum, End = chart.SecondaryAxis.VisibleMaximum };
    }
}
