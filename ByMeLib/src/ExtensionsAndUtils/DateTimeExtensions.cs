using System;
using Comm.Log;

namespace ByMeLib.ExtensionsAndUtils
{
    /// <summary>
    /// Calendar bounds used by the charts (weeks start on Monday) and Unix time stamps.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTime FirstDayOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);

        public static DateTime LastDayOfMonth(this DateTime date) => date.FirstDayOfMonth().AddMonths(1).AddDays(-1);

        public static DateTime FirstDayOfYear(this DateTime date) => new DateTime(date.Year, 1, 1, 0, 0, 0, date.Kind);

        public static DateTime LastDayOfYear(this DateTime date) => new DateTime(date.Year, 12, 31, 0, 0, 0, date.Kind);

        public static DateTime FirstDayOfWeek(this DateTime date) => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

        public static DateTime LastDayOfWeek(this DateTime date) => date.FirstDayOfWeek().AddDays(6);

        /// <summary>
        /// Guesses the unit from its magnitude: 17 or more digits are nanoseconds, 15 or more are
        /// microseconds, and 12 or more are milliseconds. For example, 1700000000000 becomes
        /// 1700000000 seconds. Out-of-range input falls back to the current local time.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(this long unixTimeStamp)
        {
            try
            {
                if (unixTimeStamp >= 10000000000000000 || unixTimeStamp <= -10000000000000000)
                {
                    unixTimeStamp = (long)Math.Floor(unixTimeStamp / 1000000000d); //nanoseconds
                }
                else if (unixTimeStamp >= 100000000000000 || unixTimeStamp <= -100000000000000)
                {
                    unixTimeStamp = (long)Math.Floor(unixTimeStamp / 1000000d);  //microseconds
                }
                else if (unixTimeStamp >= 100000000000 || unixTimeStamp <= -30000000000)
                {
                    unixTimeStamp = (long)Math.Floor(unixTimeStamp / 1000d); //miliseconds
                } 

                var res = DateTimeOffset.FromUnixTimeSeconds(unixTimeStamp);
                // DateTime on a value built from Unix seconds carries a zero offset, so this is
                // UTC clock time with Unspecified kind.
                return res.DateTime;
            }
            catch (ArgumentOutOfRangeException)
            {
                LogBroker.Instance.TraceError(
                    "Utils: I'm not able to convert unixtime to datetime");
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Day, month name in the current language and year of a date, for titles such as
        /// "13 December 2026".
        /// </summary>
        public static (int Day, string Month, int Year) GetDayMonthYearTuple(this DateTime date) =>
            (date.Day, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(date.Month), date.Year);
    }
}
