/*
 * Maps one day of a two-start weekly schedule between its string-based JSON form and typed values.
 * Start keeps the enable flag and start time as raw strings and exposes them as a bool and a
 * minute count, keeping the flag's existing style on write. ChronoProgram turns its three-letter
 * day code into a DayOfTheWeek, and ToTimeIntervals turns its two starts into two 20-minute
 * display intervals.
 */
using System;
using Newtonsoft.Json;
using ByMeLib.Enum;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using ByMeLib.Helper;

namespace ByMeLib.DataModel
{
    public class Start
    {
        public string Enable { get; set; }

        public string Time { get; set; }

        [JsonIgnore]
        public int TimeInMinutes
        {
            get
            {
                // A Time that fails to parse, null included, leaves outputTime at zero, so the
                // result is 0; "06:30" gives 390.
                TimeSpan.TryParse(Time, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan outputTime);
                return (int)outputTime.TotalMinutes;
            }
            set
            {
                Time = StringUtils.ToHMins(value, ValueFormat.HMin);
            }
        }

        [JsonIgnore]
        public bool IsEnabled
        {
            get
            {
                // Enable may hold a numeric or a boolean string: if it parses as an integer only
                // "1" means enabled, otherwise only the exact lowercase "true" does, so null,
                // "True" or "2" all read as false.
                return int.TryParse(Enable, out int result) ? Enable == "1" : Enable == "true";
            }
            set
            {
                // The written form follows the current style, so "0" becomes "1" rather than
                // "true"; when Enable is null or non-numeric it gets "true" or "false".
                Enable = int.TryParse(Enable, out int result) ? (value ? "1" : "0") : (value ? "true" : "false");
            }
        }
    }

    public class Start1 : Start { }

    public class Start2 : Start { }

    public class ChronoProgram
    {
        [JsonIgnore]
        public DayOfTheWeek DayEnum
		{
			get
			{
				// Only mon to sat are matched; "sun", null and any other code fall through to
				// Sunday.
				switch(day)
				{
					case "mon":
						return DayOfTheWeek.Monday;
                    case "tue":
                        return DayOfTheWeek.Tuesday;
                    case "wed":
                        return DayOfTheWeek.Wednesday;
                    case "thu":
                        return DayOfTheWeek.Thursday;
                    case "fri":
                        return DayOfTheWeek.Friday;
                    case "sat":
                        return DayOfTheWeek.Saturday;
					default:
						return DayOfTheWeek.Sunday;
				}
			}
            set
            {
                // Any value other than Monday to Saturday is stored as "sun", matching the
                // getter's default.
                switch (value)
                {
                    case DayOfTheWeek.Monday:
                        day = "mon";
                        break;
                    case DayOfTheWeek.Tuesday:
                        day = "tue";
                        break;
                    case DayOfTheWeek.Wednesday:
                        day = "wed";
                        break;
                    case DayOfTheWeek.Thursday:
                        day = "thu";
                        break;
                    case DayOfTheWeek.Friday:
                        day = "fri";
                        break;
                    case DayOfTheWeek.Saturday:
                        day = "sat";
                        break;
                    default:
                        day = "sun";
                        break;
                }
            }
		}

        public string day { get; set; }

        public Start1 Start1 { get; set; }
        public Start2 Start2 { get; set; }

		public DayTimeIntervals ToTimeIntervals()
		{
			DayTimeIntervals dayTimeIntervals = new DayTimeIntervals
			{
                Day = DayEnum
			};
            // Start1 and Start2 must both be set, since they are dereferenced here. Start1 is
            // added first, and SyncJsonProgramming relies on this when it reads the intervals back
            // as first and last. Each end is the start plus 20 minutes, so "06:30" ends at 410
            // minutes as formatted by ToHMins. Enabled starts get the AssignT3 colour and disabled
            // ones SKColor.Empty.
            string s1Time = Start1.Time;
            string e1Time = StringUtils.ToHMins(StringUtils.ToMinutes(s1Time) + 20, ValueFormat.HMin);
            bool s1Enabled = Start1.IsEnabled;
			dayTimeIntervals.Intervals.Add(new TimeInterval
			{
				Start = s1Time,
                End = e1Time,
				Enabled = s1Enabled,
                Color = s1Enabled ? UIHelper.AssignT3.ToSKColor() : SkiaSharp.SKColor.Empty
			});
            string s2Time = Start2.Time;
            string e2Time = StringUtils.ToHMins(StringUtils.ToMinutes(s2Time) + 20, ValueFormat.HMin);
            bool s2Enabled = Start2.IsEnabled;
            dayTimeIntervals.Intervals.Add(new TimeInterval
			{
				Start = s2Time,
                End = e2Time,
                Enabled = s2Enabled,
                Color = s2Enabled ? UIHelper.AssignT3.ToSKColor() : SkiaSharp.SKColor.Empty
			});
			return dayTimeIntervals;
		}
	}
}
