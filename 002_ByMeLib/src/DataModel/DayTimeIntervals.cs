using System.Collections.Generic;
using ByMeLib.Enum;
using SkiaSharp;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// One day of a weekly programming: the day and its time intervals, in order.
    /// </summary>
    public class DayTimeIntervals
    {
        public DayOfTheWeek Day { get; set; }

        public List<TimeInterval> Intervals { get; set; } = new List<TimeInterval>();
    }

    /// <summary>
    /// A time span of a day, from Start to End as "HH:mm" text, with the colour it is drawn in (shown
    /// unless disabled).
    /// </summary>
    public class TimeInterval
    {
        public string Start { get; set; }

        public string End { get; set; }

        public bool Enabled { get; set; } = true;

        public SKColor Color { get; set; }
    }
}
