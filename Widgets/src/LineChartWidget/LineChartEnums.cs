/*
 * Declares date-time axis frequencies from Day to Year, and Left or Right directions.
 */
namespace Widgets.LineChartWidget
{
    public enum DateTimeAxisFrequency
    {
        Day,
        Week,
        Month,
        Year
    }

    public enum Direction
    {
        Left,
        Right
    }
}
