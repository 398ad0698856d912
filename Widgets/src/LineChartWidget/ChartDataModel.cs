/*
 * Holds one chart point that keeps its period and two-decimal Value, and reports Date truncated to
 * match that period.
 */
using System;
using ByMeLib;
using Syncfusion.SfChart.XForms;

namespace Widgets.LineChartWidget
{
    public class ChartDataModel : ChartDataPoint
    {
        public double MinValue { get; }
        public double Value { get; }

        DateTime DateProperty { get; set; }
        /// <summary>
        /// DAILY and MONTHLY drop the time of day; YEARLY also moves to the 1st, e.g. 2021-03-17
        /// 14:30 becomes 2021-03-01 00:00. Other periods return the stored value unchanged.
        /// </summary>
        public DateTime Date
        {
            get
            {
                switch (PeriodType)
                {
                    case TelemetryConstants.Period.DAILY:
                    case TelemetryConstants.Period.MONTHLY:
                        return new DateTime(DateProperty.Year, DateProperty.Month, DateProperty.Day, 0, 0, 0);
                    case TelemetryConstants.Period.YEARLY:
                        return new DateTime(DateProperty.Year, DateProperty.Month, 1, 0, 0, 0);
                }
                return DateProperty;
            }
            set => DateProperty = value;
        }

        public TelemetryConstants.Period PeriodType { get; set; }

        public bool IsFakePoint { get; set; }

        public bool IsAnaNValue { get; set; }
        
        public ChartDataModel(DateTime xValue, double yValue, TelemetryConstants.Period period) : base(xValue, yValue)
        {
            // The base point gets the unrounded yValue; only Value is rounded, e.g. 3.14159
            // becomes 3.14.
            Value = Math.Round(yValue, 2);
            Date = xValue;
            PeriodType = period;
        }
    }
}
