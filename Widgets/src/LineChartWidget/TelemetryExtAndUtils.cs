/*
 * Helpers that link telemetry periods, series types and phases to chart data and labels. A Period
 * maps to a state name, an axis frequency and an integer grouping key. The underscore-separated
 * Sstype string is split to find a series type and a phase, which feed GetTelemetryId and the two
 * IsAValidSeries checks. GetDataToPopulateLineChart turns a newest-first sample list into dated,
 * gap-filled chart points grouped by period key. RoundTelemetryValueString shortens numeric
 * strings for display.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using Widgets.LineChartWidget;

namespace Widgets.LineChartWidget
{
    /// <summary>
    /// Extensions and utilities for Telemetry
    /// </summary>
    public static class TelemetryExtAndUtils
    {
        /// <summary>
        /// Separator used by GetInfoFromSs to cut an Sstype string into segments.
        /// </summary>
        private const char Divider = '_';

        /// <summary>
        /// Week of the date's own calendar year (weeks start on Monday, week 1 holds 1 January),
        /// so it pairs with dateTime.Year in the YYYYWW key.
        /// </summary>
        public static int GetWeekNumber(this DateTime dateTime) =>
            System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dateTime, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);

        /// <summary>
        /// Any period outside the four cases yields an empty string.
        /// </summary>
        public static string SfeFromPeriod(this TelemetryConstants.Period period)
        {
            return period switch
            {
                TelemetryConstants.Period.Day => "SFE_State_Telemetry_G",
                TelemetryConstants.Period.Week => "SFE_State_Telemetry_S",
                TelemetryConstants.Period.Month => "SFE_State_Telemetry_M",
                TelemetryConstants.Period.Year => "SFE_State_Telemetry_A",
                _ => ""
            };
        }

        /// <summary>
        /// Unknown periods fall back to Day.
        /// </summary>
        public static DateTimeAxisFrequency ToDateTimeAxisFrequency(this TelemetryConstants.Period period)
        {
            switch (period)
            {
                case TelemetryConstants.Period.Day:
                    return DateTimeAxisFrequency.Day;
                case TelemetryConstants.Period.Week:
                    return DateTimeAxisFrequency.Week;
                case TelemetryConstants.Period.Month:
                    return DateTimeAxisFrequency.Month;
                case TelemetryConstants.Period.Year:
                    return DateTimeAxisFrequency.Year;
                default:
                    return DateTimeAxisFrequency.Day;
            }
        }

        /// <summary>
        /// Series types with no case here, such as EnergyMeasure or the water, gas and active-time
        /// types, throw ArgumentException.
        /// </summary>
        public static string GetSeriesTypeTranslation(this TelemetryConstants.SeriesType seriesType)
        {
            return seriesType switch
            {
                TelemetryConstants.SeriesType.EnergyIntake => ByMeLib.Resx.AppResources.EnergyIntake,
                TelemetryConstants.SeriesType.EnergyStorage => ByMeLib.Resx.AppResources.EnergyStorage,
                TelemetryConstants.SeriesType.EnergyProduction => ByMeLib.Resx.AppResources.EnergyProduction,
                TelemetryConstants.SeriesType.EnergyWithdrawal => ByMeLib.Resx.AppResources.EnergyWithdrawal,
                TelemetryConstants.SeriesType.EnergyConsumption => ByMeLib.Resx.AppResources.EnergyConsumption,
                TelemetryConstants.SeriesType.EnergySelfConsumption => ByMeLib.Resx.AppResources.EnergySelfConsumption,
                _ => throw new ArgumentException("The passed series type doesn't have a translation"),
            };
        }

        /// <summary>
        /// The index counts backwards from lastUpdate: index 0 is lastUpdate itself, and index 3 is
        /// three hours earlier for Day, three days earlier for Week or Month, and three months
        /// earlier for Year. Unknown periods give default(DateTime).
        /// </summary>
        private static DateTime GetDateTimeFromPeriodAndIndex(TelemetryConstants.Period period, DateTime lastUpdate, int index)
        {
            switch (period)
            {
                case TelemetryConstants.Period.Day:
                    return lastUpdate.AddHours(-index);
                case TelemetryConstants.Period.Month:
                case TelemetryConstants.Period.Week:
                    return lastUpdate.AddDays(-index);
                case TelemetryConstants.Period.Year:
                    return lastUpdate.AddMonths(-index);
                default:
                    return new DateTime();
            }
        }

        /// <summary>
        /// Get a key in the format YYYYMMDD, YYYYMM or YYYYWW depending on the given parameters
        /// </summary>
        public static int GetKeySelectorBasedOn(this TelemetryConstants.Period period, DateTime dateTime)
        {
            switch (period)
            {
                case TelemetryConstants.Period.Day:
                    // Month 3 and day 5 append "0305" to the year digits, so keys compare
                    // chronologically as integers.
                    return int.Parse($"{dateTime.Year}{dateTime.Month:D2}{dateTime.Day:D2}");
                case TelemetryConstants.Period.Week:
                    // Weeks come from GetWeekNumber, so the last days of December can be week 53
                    // of that same year rather than week 1 of the next.
                    return int.Parse($"{dateTime.Year}{dateTime.GetWeekNumber():D2}");
                case TelemetryConstants.Period.Month:
                    return int.Parse($"{dateTime.Year}{dateTime.Month:D2}");
                case TelemetryConstants.Period.Year:
                    return dateTime.Year;
                default:
                    // -1 marks an unknown period; every date then shares that single key.
                    return -1;
            }
        }
        /// <summary>
        /// The method generates a series of <see cref="ChartDataModel"/> grouped according to the given <see cref="TelemetryConstants.Period"/>,
        /// these data are then grouped according to certain characteristics, this function is required to generate a continuous series of values built from
        /// a sparse sampler.
        /// </summary>
        /// <param name="period">The period on which to base the grouping</param>
        /// <param name="data">The sampler</param>
        /// <param name="lastUpdate">Unix timestamp of the reference date</param>
        /// <returns>Groups of chart data models keyed by the period key of their date</returns>
        public static IEnumerable<IGrouping<int, ChartDataModel>> GetDataToPopulateLineChart(this TelemetryConstants.Period period,
            IList<float?> data,
            long lastUpdate)
        {
            var lastUpdateAsDateTime = lastUpdate.UnixTimeStampToDateTime();
            // State is shared across lambda calls, so it depends on the samples being projected in
            // order. Samples run newest first, so a missing sample inherits the value of the next
            // newer one, and nulls before any value become 0.
            double lastNotNullValue = 0;
            // Filled as a side effect of the projection; the ToList below runs the whole
            // projection before Concat reads this list.
            IList<ChartDataModel> chartDataModelMidnights = new List<ChartDataModel>();
            return data
                .Select((value, i) => (value, dateTime: GetDateTimeFromPeriodAndIndex(period, lastUpdateAsDateTime, i)))
                .Select(tuple =>
                {
                    // Hour checks and grouping keys below use local time, not the time returned by
                    // UnixTimeStampToDateTime.
                    var dt = TimeZoneInfo.ConvertTime(tuple.dateTime, TimeZoneInfo.Local);
                    var isAnANValue = true;
                    if (tuple.value.HasValue)
                    {
                        isAnANValue = false;
                        lastNotNullValue = tuple.value.Value;
                    }
                    else
                    {
                        // A missing sample keeps the previous value and is flagged with
                        // IsAnaNValue.
                        isAnANValue = true;
                    }

                    // A point at local hour 0 also yields a copy one second earlier, at 23:59:59,
                    // with the same value. That copy's key falls in the previous day, week or
                    // month, so the earlier group ends with a point at its boundary. For Week and
                    // Month this happens only when lastUpdate's local hour is 0.
                    if (dt.Hour == 0)
                    {
                        var seconds = dt.AddSeconds(-1);
                        chartDataModelMidnights.Add(new ChartDataModel(seconds, lastNotNullValue, period));
                    }

                    // Only these main points carry the missing-sample flag; the midnight copies
                    // are built without setting it.
                    return new ChartDataModel(dt, lastNotNullValue, period) { IsAnaNValue = isAnANValue };
                })
                .ToList()
                .Concat(chartDataModelMidnights)
                .OrderBy(cdm => cdm.Date)
                .GroupBy(cdm => GetKeySelectorBasedOn(period, cdm.Date))
                .ToList();
        }

        /// <summary>
        /// Valid only if the series type and telemetry id pair is in the list and the phase in the
        /// Sstype matches phaseType by enum name or, for Global, by its short code.
        /// </summary>
        public static bool IsAValidSeries(TelemetryConstants.Phase phaseType,
            IEnumerable<Tuple<TelemetryConstants.SeriesType, int>> seriesTypeUidList,
            ISystemFunctionData sf)
        {
            // GetTelemetryId returns -1 for any type that is neither a measure nor an irrigation
            // telemetry, so list entries for those types must use -1 to match. Tuple equality is
            // by value, so Contains compares both items.
            var ss = sf.Sstype;
            var serieType = GetSeriesTypeFromSs(ss);
            var telemetryId = GetTelemetryId(sf);
            if (serieType is not null)
            {
                var tupleSeriesType = Tuple.Create<TelemetryConstants.SeriesType, int>((TelemetryConstants.SeriesType)serieType, telemetryId);
                var phase = GetInfoFromSs(ss, SsInfoType.Phase);
                return seriesTypeUidList.Contains(tupleSeriesType)
                    && (phaseType.ToString() == phase || (phaseType == TelemetryConstants.Phase.Global && phase == "GL"));
            }
            return false;
        }

        /// <summary>
        /// Same series-and-id match as the overload above, without any phase check.
        /// </summary>
        public static bool IsAValidSeries(IEnumerable<Tuple<TelemetryConstants.SeriesType, int>> seriesType, ISystemFunctionData sf)
        {
            var serieType = GetSeriesTypeFromSs(sf.Sstype);
            var telemetryId = GetTelemetryId(sf);
            if (serieType is not null)
            {
                var tupleSeriesType = Tuple.Create<TelemetryConstants.SeriesType, int>((TelemetryConstants.SeriesType)serieType, telemetryId);
                return seriesType.Contains(tupleSeriesType);
            }
            return false;
        }

        /// <summary>
        /// Any unrecognised string, including empty, maps to Global.
        /// </summary>
        public static TelemetryConstants.Phase GetPhaseFromString(string phase)
        {
            return phase switch
            {
                "GL" => TelemetryConstants.Phase.Global,
                "L1" => TelemetryConstants.Phase.L1,
                "L2" => TelemetryConstants.Phase.L2,
                "L3" => TelemetryConstants.Phase.L3,
                _ => TelemetryConstants.Phase.Global,
            };
        }

        /// <summary>
        /// An Sstype with two segments has no phase segment, so it reads as Global.
        /// </summary>
        public static TelemetryConstants.Phase GetPhaseFromSs(this string ss)
        {
            var phase = GetInfoFromSs(ss, SsInfoType.Phase);
            return phase switch
            {
                "GL" => TelemetryConstants.Phase.Global,
                "L1" => TelemetryConstants.Phase.L1,
                "L2" => TelemetryConstants.Phase.L2,
                "L3" => TelemetryConstants.Phase.L3,
                _ => TelemetryConstants.Phase.Global,
            };
        }

        public static TelemetryConstants.SeriesType? GetSeriesTypeFromSs(this string ss)
        {
            TelemetryConstants.SeriesType? st = null;
            var seriesTypeStr = "";
            try
            {
                // GetInfoFromSs returns "" for unexpected segment counts; that empty string falls
                // to the default case below.
                seriesTypeStr = GetInfoFromSs(ss, SsInfoType.SeriesType);
            }
            catch (IndexOutOfRangeException)
            {
                LogBroker.Instance.TraceWarning($"Index out of range. {ss} is not formatted correctly.");
            }

            switch (seriesTypeStr)
            {
                case "EnergyConsumption":
                    st = TelemetryConstants.SeriesType.EnergyConsumption;
                    break;
                case "EnergyProduction":
                    st = TelemetryConstants.SeriesType.EnergyProduction;
                    break;
                case "EnergyIntake":
                    st = TelemetryConstants.SeriesType.EnergyIntake;
                    break;
                case "EnergyWithdrawal":
                    st = TelemetryConstants.SeriesType.EnergyWithdrawal;
                    break;
                case "EnergySelfConsumption":
                    st = TelemetryConstants.SeriesType.EnergySelfConsumption;
                    break;
                case "EnergyStorage":
                    st = TelemetryConstants.SeriesType.EnergyStorage;
                    break;
                case "EnergyMeasure":
                    st = TelemetryConstants.SeriesType.EnergyMeasure;
                    break;
                case "TelemetryWaterHot":
                    st = TelemetryConstants.SeriesType.TelemetryWaterHot;
                    break;
                case "TelemetryWaterCold":
                    st = TelemetryConstants.SeriesType.TelemetryWaterCold;
                    break;
                case "TelemetryGas":
                    st = TelemetryConstants.SeriesType.TelemetryGas;
                    break;
                case "TelemetryActiveTime":
                    st = TelemetryConstants.SeriesType.TelemetryActiveTime;
                    break;
                default:
                    // Unrecognised or empty series strings are logged and leave the result null.
                    LogBroker.Instance.TraceWarning($"{ss} parameter is not correct; pass a valid ss declared in BaseTelemetryRealization");
                    break;
            }

            return st;
        }

        /// <summary>
        /// Segment choice by count: "A_B" gives series B and phase ""; "A_B_C" gives B and C;
        /// "A_B_C_D" gives C and D; any other count gives "" for both.
        /// </summary>
        private static string GetInfoFromSs(string ss, SsInfoType ssInfoType)
        {
            var toUse = ss.Split(Divider);
            return toUse.Length switch
            {
                2 => ssInfoType == SsInfoType.SeriesType ? toUse[1] : "",
                3 => ssInfoType == SsInfoType.SeriesType ? toUse[1] : toUse[2],
                4 => ssInfoType == SsInfoType.SeriesType ? toUse[2] : toUse[3],
                _ => ""
            };
        }

        /// <summary>
        /// Measure sensors read the id from their "SFE_State_TelemetryID" state, or -1 if it is
        /// absent. Irrigation telemetries use the function Id. int.Parse throws FormatException on
        /// non-numeric text.
        /// </summary>
        public static int GetTelemetryId(this ISystemFunctionData sf)
        {
            var serieType = GetSeriesTypeFromSs(sf.Sstype);
            bool isMeasureSensor = serieType == TelemetryConstants.SeriesType.EnergyMeasure;
            bool isAnIrrigationTelemetry =
                serieType == TelemetryConstants.SeriesType.TelemetryWaterHot ||
                serieType == TelemetryConstants.SeriesType.TelemetryWaterCold ||
                serieType == TelemetryConstants.SeriesType.TelemetryGas ||
                serieType == TelemetryConstants.SeriesType.TelemetryActiveTime;

            if (isMeasureSensor)
                return int.Parse(sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_TelemetryID")?.Value ?? "-1");
            if (isAnIrrigationTelemetry)
                return int.Parse(sf.Id);
            return -1;
        }

        /// <summary>
        /// The decimal part is truncated, not rounded: trailing zeros are dropped and at most 7
        /// characters are kept in total. For "123.456789", 7 - 3 = 4 gives "123.4567"; "12.500"
        /// gives "12.5"; "5.000" gives "5". An integer part longer than 5 characters loses its
        /// decimals, so "123456.78" gives "123456". A minus sign counts toward the length, and null
        /// is returned unchanged.
        /// </summary>
        public static string RoundTelemetryValueString(this string telemetryValue)
        {
            if (telemetryValue?.Contains(".") == true)
            {
                var splitResult = telemetryValue.Split('.');
                if (splitResult.Length > 1)
                {
                    telemetryValue = splitResult[0];
                    var truncatedValue = splitResult[1].TrimEnd('0');
                    if (truncatedValue.Length > 0
                        && telemetryValue.Length <= 5)
                    {
                        if (truncatedValue.Length > 7 - telemetryValue.Length)
                        {
                            truncatedValue = truncatedValue.Substring(0, 7 - telemetryValue.Length);
                        }
                        telemetryValue = $"{telemetryValue}.{truncatedValue}";
                    }
                }
            }

            return telemetryValue;
        }

        /// <summary>
        /// Chooses which segment GetInfoFromSs returns from an Sstype string.
        /// </summary>
        public enum SsInfoType
        {
            SeriesType = 0,
            Phase = 1
        }
    }
}
