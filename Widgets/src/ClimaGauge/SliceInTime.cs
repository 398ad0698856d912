/*
 * A value type for a time span whose start and end are fractional hours. It offers containment and
 * overlap tests and formats either end as HH:mm text. No ordering between the start and end is
 * enforced.
 */
using System;

namespace ClimaGauge
{
    public struct SliceInTime
    {
        const float MinutesInHour = 60;

        public float StartTime { get; set; }

        public float EndTime { get; set; }
        
        public SliceInTime(float startTime, float endTime)
        {
            StartTime = startTime;
            EndTime = endTime;            
        }

        public override string ToString()
        {
            return $"{StartTime}-{EndTime}";
        }

        /// <summary>
        /// Bounds are inclusive, so a span equal to this one is contained.
        /// </summary>
        public bool Contains(SliceInTime sliceInTime)
            => sliceInTime.StartTime >= StartTime && sliceInTime.EndTime <= EndTime;

        /// <summary>
        /// True when the spans overlap or touch. For example, 8–10 and 10–12 pass because 10 &lt;=
        /// 10 and 12 &gt;= 8.
        /// </summary>
        public bool IsContiguos(SliceInTime sliceInTime)
        {
            var newLowerTime = sliceInTime.StartTime;
            var newUpperTime = sliceInTime.EndTime;

            var isContiguosFromTheLeft = newLowerTime <= EndTime && newUpperTime >= StartTime;
            var isContiguosFromTheRight = StartTime <= newUpperTime && EndTime >= newLowerTime;

            return isContiguosFromTheLeft || isContiguosFromTheRight;
        }

        public string GetFormattedStartTime() => GetFormattedTime(StartTime);
        
        public string GetFormattedEndTime() =>  GetFormattedTime(EndTime);

        /// <summary>
        /// The fractional part becomes rounded minutes, so 7.5 gives 07:30. When rounding reaches
        /// 60 the hour is carried, so 7.999 gives 08:00.
        /// </summary>
        private string GetFormattedTime(float time)
        {
            int h = (int)time;
            double decimalMinutes = time - h;

            int m = (int)Math.Round(MinutesInHour * decimalMinutes);

            if (m == 60)
            {
                h++;
                m = 0;
            }

            var formattedTime = $"{h:00}:{m:00}";

            return formattedTime;
        }
    }
}
