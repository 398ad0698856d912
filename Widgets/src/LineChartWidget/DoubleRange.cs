/*
 * Mutable value pair marking where a numeric range starts and ends.
 */
namespace Widgets.LineChartWidget
{
    public struct DoubleRange
    {
        public double Start { get; set; }
        public double End { get; set; }
    }
}
