/*
 * Builds a fixed ring of 72 uncolored slices and then paints ranges onto it rather than adding new
 * slices. InitPie yields slices 20 units long and sends them through the minutes-to-angle
 * conversion, so 72 × 20 = 1440 units cover the ring once. Add splits a wrapping range in two. It
 * then recolors every existing slice that lies wholly inside either piece with the new slice's
 * color.
 */
using System.Collections.Generic;

using Syncfusion.DataSource.Extensions;
using SkiaSharp;

using ClimaGauge;

namespace Widgets.ClimaGauge.AddSliceStrategy
{
    public class ClimaSliceAddStrategy : IAddSliceStrategy
    {
        public const int GroupSize = 72;
        public const int DeltaInterval = 20;
        public const int HoursInADay = 24;
        public const double Epsilon = 0.01;

        public List<Slice> InitPie()
        {
            var slices = new List<Slice>();
            GetDefaultSlices().ForEach(slice => { slices.Add(slice); });
            return slices;
        }

        public void Add(Slice newSlice, List<Slice> existingSlices)
        {
            var color = newSlice.Color;
            var tmp = new List<Slice>();
            tmp.Add(newSlice);
            var sliceToAdd = Slice.SplitIfStartIsBiggerThanEnd(tmp);

            foreach(var s in sliceToAdd)
            {
                var time = s.SliceInTime;
                float startTime = time.StartTime;
                float endTime = time.EndTime;

                var toBeTransormed = GetSliceThatSatisfyStartAndEndTimeCondition(existingSlices, startTime, endTime);

                // Only colors change, so the list keeps its count and order.
                toBeTransormed.ForEach(toEditSlice => { toEditSlice.Color = color; });
            }
        }

        IEnumerable<Slice> GetDefaultSlices()
        {
            for (int i = 0; i < GroupSize; ++i)
            {
                int start = i * DeltaInterval;
                int end = start + DeltaInterval;

                yield return new Slice(start, end, true);
            }
        }

        public static List<Slice> GetSliceThatSatisfyStartAndEndTimeCondition(List<Slice> slices, float startTime, float endTime)
        {
            // Bounds are rounded to three decimals before comparing. A slice whose start time
            // exceeds its end time is treated as ending at 24, and it also matches when the range
            // ends within 0.01 of 24, e.g. at 23.995. Otherwise a range 6–8 matches a slice
            // 7–7.333 but not 5.667–6.
            return slices.FindAll(slice =>
            {
                double sliceStart = System.Math.Round(slice.SliceInTime.StartTime, 3);
                double sliceEnd = System.Math.Round(slice.SliceInTime.EndTime, 3);
                double dStart = System.Math.Round(startTime, 3);
                double dEnd = System.Math.Round(endTime, 3);
                bool isCrossDays = false;

                if(sliceStart > sliceEnd)
                {
                    sliceEnd = HoursInADay;
                    isCrossDays = System.Math.Abs(sliceEnd - dEnd) < Epsilon;
                }

                return dStart <= sliceStart && (dEnd >= sliceEnd || isCrossDays);
            });
        }
    }
}
