using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Enum;
using SkiaSharp;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// One day of a weekly programming: the day and its time intervals, in order. Two are equal when
    /// their day and intervals are (the programming pages compare a day with the one they loaded).
    /// </summary>
    public class DayTimeIntervals
    {
        public DayOfTheWeek Day { get; set; }

        public List<TimeInterval> Intervals { get; set; } = new List<TimeInterval>();

        public override bool Equals(object obj) =>
            obj is DayTimeIntervals other && Day == other.Day && (Intervals ?? new List<TimeInterval>()).SequenceEqual(other.Intervals ?? new List<TimeInterval>());

        public override int GetHashCode() => HashCode.Combine(Day, Intervals?.Count ?? 0);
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

        public override bool Equals(object obj) =>
            obj is TimeInterval other && Start == other.Start && End == other.End && Enabled == other.Enabled && Color == other.Color;

        public override int GetHashCode() => HashCode.Combine(Start, End, Enabled, Color);
    }
}
