using System;
using System.Globalization;
using ByMeLib.Enum;
using Newtonsoft.Json;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// Cycling Programming Period Model
    /// </summary>
    public class CyclicProgrammingData
    {
        public CyclicProgrammingData() { }

        /// <summary>
        /// Minutes go through the setters, so Start and End hold the text form that ToJson writes.
        /// </summary>
        public CyclicProgrammingData(int startInMin, int endInMin)
        {
            StartInMinutes = startInMin;
            EndInMinutes = endInMin;
        }

        /// <summary>
        /// Start Time in HH:mm or HH:mm:ss
        /// </summary>
        [JsonProperty("start")]
        public string Start { get; set; }

        /// <summary>
        /// End time
        /// </summary>
        [JsonProperty("end")]
        public string End { get; set; }

        /// <summary>
        /// Start Time in Minutes number, use for spin number picker in UI
        /// </summary>
        [JsonIgnore]
        public int StartInMinutes
        {
            get
            {
                // A null or unparsable Start leaves the TimeSpan at zero, so this returns 0.
                // Seconds are dropped, so "08:30:45" gives 510.
                TimeSpan.TryParse(Start, CultureInfo.InvariantCulture, out TimeSpan startTimeSpan);
                return (int)startTimeSpan.TotalMinutes;
            }
            set
            {
                Start = StringUtils.ToHMins(value, ValueFormat.HMin);
            }
        }

        /// <summary>
        /// End Time in Minutes number, use for spin number picker in UI
        /// </summary>
        [JsonIgnore]
        public int EndInMinutes
        {
            get
            {
                // Same rule as StartInMinutes: a missing or unparsable End reads as 0.
                TimeSpan.TryParse(End, CultureInfo.InvariantCulture, out TimeSpan endTimeSpan);
                return (int)endTimeSpan.TotalMinutes;
            }
            set
            {
                End = StringUtils.ToHMins(value, ValueFormat.HMin);
            }
        }

        /// <summary>
        /// Only start and end are read from JSON, and the minute properties are derived from them.
        /// </summary>
        public static CyclicProgrammingData Parse(string json)
        {
            return JsonConvert.DeserializeObject<CyclicProgrammingData>(json);
        }
        
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
