/*
 * Holds an irrigation schedule in two parallel forms: ChronoProgram is the list read from and
 * written to JSON, and Programming is the interval view built from it. The constructor parses JSON
 * and fills Programming through SyncProgramming. After edits to Programming, SyncJsonProgramming
 * rebuilds ChronoProgram. After edits made through the per-day setters, SyncProgramming must be
 * called again for Programming to match.
 */
using System.Collections.Generic;
using System.Linq;
using Comm.Log;
using Newtonsoft.Json;
using ByMeLib.Enum;

namespace ByMeLib.DataModel
{
	public class IrrigationProgrammingData : IJsonProgrammable, IProgrammable
	{
        [JsonIgnore]
        public List<DayTimeIntervals> Programming { get; set; }

        public List<ChronoProgram> ChronoProgram { get; set; }

		public IrrigationProgrammingData(string json)
        {
            Programming = new List<DayTimeIntervals>();
			if (json != null)
			{
                // Json.NET builds the parsed instance through this same constructor; no JSON
                // property is named json, so that parameter is null and the nested call stops.
                // When json is null, every list but Programming stays null.
                IrrigationProgrammingData parsed = Parse(json);
                OutputsActivationPeriod = parsed.OutputsActivationPeriod;
                ChronoProgram = parsed.ChronoProgram;
                if (ChronoProgram != null)
                {
                    SyncProgramming();
                }
                else
                {
                    ChronoProgram = new List<ChronoProgram>();
                    LogBroker.Instance.TraceDebug("INVALID INPUT JSON!");
                }
			}
		}

        public void SyncJsonProgramming()
		{
			// Each day with at least two intervals yields one entry made from its first and last
			// interval. Days with fewer intervals are dropped, middle intervals and end times are
			// lost, and nothing is added if ChronoProgram is null. The new Start objects have no
			// Enable yet, so their flags are written as "true" or "false".
			ChronoProgram?.Clear();
			foreach(DayTimeIntervals intervals in Programming)
			{
				if (intervals.Intervals.Count > 1)
				{
					TimeInterval t1 = intervals.Intervals.FirstOrDefault();
                    TimeInterval t2 = intervals.Intervals.LastOrDefault();
					if (t1!= null && t2 != null)
					{
						ChronoProgram program = new ChronoProgram
						{
							DayEnum = intervals.Day,
							Start1 = new Start1
							{
								Time = t1.Start,
								IsEnabled = t1.Enabled
							},
							Start2 = new Start2
							{
								Time = t2.Start,
								IsEnabled = t2.Enabled
							}
						};
                        ChronoProgram?.Add(program);
					}
				}
			}
		}

		public void SyncProgramming()
		{
            if (Programming != null && ChronoProgram != null)
            {
                // Rebuilds Programming from scratch, one entry per chrono in list order; nothing
                // happens if either list is null.
                Programming.Clear();
                foreach (var chrono in ChronoProgram)
                {
                    var intervals = chrono.ToTimeIntervals();
                    Programming.Add(intervals);
                }
            }
		}

        public List<int> OutputsActivationPeriod { get; set; }

        public static IrrigationProgrammingData Parse(string json)
        {
			return JsonConvert.DeserializeObject<IrrigationProgrammingData>(json);
        }

        public string ToJson()
        {
            // Only ChronoProgram and OutputsActivationPeriod are written; the JsonIgnore members
            // Programming and OutputsTotalDuration are left out.
            return JsonConvert.SerializeObject(this);
        }

        public ChronoProgram GetChronoForDay(DayOfTheWeek day)
        {
            // Returns null when no entry matches the day.
            return ChronoProgram.FirstOrDefault(p => p.DayEnum == day);
        }

        public void SetStartTimesForDay(DayOfTheWeek day, int start1TimeInMinutes, int start2TimeInMinutes)
        {
            // FindIndex gives -1 when the day is missing, and the indexer then throws
            // ArgumentOutOfRangeException. Only ChronoProgram changes here, not Programming.
            var index = ChronoProgram.ToList().FindIndex(p => p.DayEnum == day);
            ChronoProgram[index].Start1.TimeInMinutes = start1TimeInMinutes;
            ChronoProgram[index].Start2.TimeInMinutes = start2TimeInMinutes;
        }

        [JsonIgnore]
        public int OutputsTotalDuration
        {
            get
            {
                var outputActivation = OutputsActivationPeriod;
                // Sums the activation periods, so 5, 10 and 15 give 30; an empty list gives 0 and
                // a null list -1.
                return outputActivation?.Sum() ?? -1;
            }
        }

        public void SetEnableForDay(DayOfTheWeek day, bool s1Enabled, bool s2Enabled)
		{
			var index = ChronoProgram.ToList().FindIndex(p => p.DayEnum == day);
			ChronoProgram[index].Start1.IsEnabled = s1Enabled;
			ChronoProgram[index].Start2.IsEnabled = s2Enabled;
		}
    }
}
