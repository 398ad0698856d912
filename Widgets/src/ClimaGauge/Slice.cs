/*
 * Models an arc of a circular gauge by its start and end angles and keeps a SliceInTime in step
 * with them. Each angle setter rewrites the matching time through NormalizeInRange, using one
 * mapping for angles from 270 to 360 and another for the rest. Active state is read from the
 * color, compared against the DayPie colors. Intersect classifies where this slice's endpoints
 * fall inside another slice, and a slice whose start time exceeds its end time is treated as
 * wrapping.
 */
using System;
using SkiaSharp;
using System.Reactive;
using System.Reactive.Linq;
using ByMeLib.ExtensionsAndUtils;
using ClimaGauge;
using System.Collections.Generic;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;

namespace Widgets.ClimaGauge
{
    public class Slice
    {
        public enum Extreme { Start, End };

        /// <summary>
        /// Start (1) and End (10) are OR-ed by the intersect handlers, and 1 | 10 gives 11, which
        /// is Internal. The other values are assigned directly.
        /// </summary>
        [Flags]
        public enum IntersectState
        {
            None = 0, Start = 1, End = 10, Internal = 11,
            Bridge = 12, Compress = 13, Covered = 14, Covers = 15
        };

        float _startSliceAngle;
        float _endSliceAngle;
        SliceInTime _timeSlice;
        bool _isBackground;

        internal float StartSliceAngle
        {
            get { return _startSliceAngle; }
            set
            {
                _startSliceAngle = value;
                if (AreTheFirst6Hours(_startSliceAngle, Extreme.Start))
                    _timeSlice.StartTime = _startSliceAngle.NormalizeInRange(360f, 0f, 6f, 270f);
                else
                    _timeSlice.StartTime = _startSliceAngle.NormalizeInRange(270f, 6f, 24f, 0f);
            }
        }
        /// <summary>
        /// An end angle of exactly 270 takes the second mapping, while a start angle of 270 takes
        /// the first, so the same angle can yield different start and end times.
        /// </summary>
        internal float EndSliceAngle
        {
            get { return _endSliceAngle; }
            set
            {
                _endSliceAngle = value;
                if (AreTheFirst6Hours(_endSliceAngle, Extreme.End))
                    _timeSlice.EndTime = _endSliceAngle.NormalizeInRange(360f, 0.00f, 6f, 270f);
                else
                    _timeSlice.EndTime = _endSliceAngle.NormalizeInRange(270f, 6f, 24f, 0f);
            }
        }

        public SKColor Color { get; set; }
        public SliceInTime SliceInTime => _timeSlice;
        /// <summary>
        /// Setting true also forces the background color, so IsActive turns false; setting false
        /// leaves the color as is.
        /// </summary>
        public bool IsBackground { get { return _isBackground; } set { _isBackground = value; if (value) Color = DayPie.ColorBackground; } }
        /// <summary>
        /// Any color other than the background counts as active, including colors painted by
        /// ClimaSliceAddStrategy. Setting it writes either the highlight color or the background
        /// color.
        /// </summary>
        public bool IsActive { get { return Color != DayPie.ColorBackground; } set { Color = value ? DayPie.ColorHighlight : DayPie.ColorBackground; } }

        public Slice(float start, float end, bool convertFromTime = false)
        {
            // Created first because both angle setters write into it.
            _timeSlice = new SliceInTime();
            if (convertFromTime)
            {
                StartSliceAngle = GaugeUtils.GetAngleFromMinutes(start);
                EndSliceAngle = GaugeUtils.GetAngleFromMinutes(end);
            }
            else
            {
                StartSliceAngle = start;
                EndSliceAngle = end;
            }
        }

        public Slice Clone()
        {
            // Initializers run in order, so Color is applied after IsBackground and overrides the
            // background color it may set.
            return new Slice(_startSliceAngle, _endSliceAngle) { IsBackground=_isBackground, Color=Color };
        }

        internal float GetSliceDimension()
        {
            return GaugeUtils.TransformNegativeAngleInPositiveAngle(EndSliceAngle - StartSliceAngle);
        }

        static bool AreTheFirst6Hours(float degrees, Extreme ex)
        {
            if (ex == Extreme.Start)
                return degrees >= 270f && degrees <= 360f;
            else
                return ex == Extreme.End && (degrees > 270f && degrees <= 360f);
        }

        /// <summary>
        /// A wrapping slice becomes two pieces, one from its start to 269.995 and one from 270 to
        /// its end. Both keep the color but not the IsBackground flag.
        /// </summary>
        public static List<Slice> SplitIfStartIsBiggerThanEnd(List<Slice> slices)
        {
            var outList = new List<Slice>();

            foreach (var slice in slices)
            {
                var sliceTime = slice.SliceInTime;
                if (sliceTime.StartTime > sliceTime.EndTime)
                {
                    var splitSlices = new List<Slice>
                    {
                        new Slice(slice.StartSliceAngle, 269.995f, false) { Color = slice.Color },
                        new Slice(270f, slice.EndSliceAngle, false) { Color = slice.Color }
                    };

                    outList.AddRange(splitSlices);
                }
                else
                    outList.Add(slice);
            }

            return outList;
        }

        public override bool Equals(object obj)
        {
            var o = obj as Slice;
            if (o == null)
                return false;
            // Equality, which List.Contains relies on, compares only formatted start and end times
            // and ignores color and the background flag.
            return Aligned(o);
        }
        public override int GetHashCode()
        {
            return SliceInTime.GetHashCode();
        }
        public override string ToString()
        {
            return $"{StartSliceAngle}-{EndSliceAngle}-{Color}";
        }
        bool Aligned(Slice target)
        {
            return SliceInTime.GetFormattedStartTime() == target.SliceInTime.GetFormattedStartTime() &&
                   SliceInTime.GetFormattedEndTime()   == target.SliceInTime.GetFormattedEndTime();
        }

        public IntersectState Intersect(Slice dest)
        {
            // Whether dest wraps changes what counts as inside dest, so each case has its own
            // handler.
            if(!dest.CrossDays)
                return HandleDestNoCrossIntersection(dest);
            else
                return HandleDestCrossIntersection(dest);
        }

        public void PinToMidnight(Extreme extreme)
        {
            if (CrossDays)
            {
                if (extreme == Extreme.Start)
                    StartSliceAngle = 270f;
                else if (extreme == Extreme.End)
                    EndSliceAngle = 270f;
            }
        }

        public bool IncludeSliceByStart(float sliceToCheck)
        {
            // Uses the half-open range [start, end). When the start angle exceeds the end the arc
            // passes 360, so either condition suffices: start 300, end 30 includes 10 but not 200.
            if(!(StartSliceAngle > EndSliceAngle))
                return sliceToCheck >= StartSliceAngle && sliceToCheck < EndSliceAngle;
            else
                return sliceToCheck >= StartSliceAngle || sliceToCheck < EndSliceAngle;
        }

        public bool IncludeSliceByEnd(float sliceToCheck)
        {
            // Same test on (start, end], so an angle equal to the end belongs to the slice.
            if(!(StartSliceAngle > EndSliceAngle))
                return sliceToCheck > StartSliceAngle && sliceToCheck <= EndSliceAngle;
            else
                return sliceToCheck > StartSliceAngle || sliceToCheck <= EndSliceAngle;
        }

        public bool IsAllCornerLap()
        {
            return StartSliceAngle == 270f && EndSliceAngle == 270f;
        }

        Slice.IntersectState HandleDestCrossIntersection(Slice dest)
        {
            var state = Slice.IntersectState.None;

            // Dest wraps, so a time is inside it when it is at or after dest's start or at or
            // before its end, e.g. 23 inside dest 22–2.
            if (_timeSlice.StartTime >= dest._timeSlice.StartTime || _timeSlice.StartTime <= dest._timeSlice.EndTime)
                state |= Slice.IntersectState.Start;

            if (_timeSlice.EndTime >= dest._timeSlice.StartTime || _timeSlice.EndTime <= dest._timeSlice.EndTime)
                state |= Slice.IntersectState.End;

            if(CrossDays)
            {
                // When both wrap, both endpoints inside gives Covered, and neither inside, as for
                // 21–3 against 22–2, gives Covers.
                if (Slice.IntersectState.Internal == state) state = Slice.IntersectState.Covered;
                else if (Slice.IntersectState.None == state) state = Slice.IntersectState.Covers;
            }
            else
            {
                if (Slice.IntersectState.Internal == state)
                {
                    // A non-wrapping slice with both ends inside a wrapping dest gets Bridge when
                    // it spans the gap between dest's parts, e.g. 1–23 against 22–2. It gets
                    // Covered when it sits in one part, e.g. 22.5–23.5.
                    if (_timeSlice.StartTime <= dest._timeSlice.EndTime && _timeSlice.EndTime >= dest._timeSlice.StartTime)
                        state = Slice.IntersectState.Bridge;
                    else
                        state = Slice.IntersectState.Covered;
                }
            }

            return state;
        }

        Slice.IntersectState HandleDestNoCrossIntersection(Slice dest)
        {
            var state = Slice.IntersectState.None;

            if (_timeSlice.StartTime >= dest._timeSlice.StartTime && _timeSlice.StartTime <= dest._timeSlice.EndTime)
                state |= Slice.IntersectState.Start;

            if (_timeSlice.EndTime >= dest._timeSlice.StartTime && _timeSlice.EndTime <= dest._timeSlice.EndTime)
                state |= Slice.IntersectState.End;

            if(CrossDays)
            {
                // A wrapping slice with both ends inside a non-wrapping dest, e.g. 22–2 against
                // 1–23, is Compress.
                if (state == Slice.IntersectState.Internal)
                    state = Slice.IntersectState.Compress;
            }
            else
            {
                if (state == Slice.IntersectState.Internal)
                    state = Slice.IntersectState.Covered;
            }

            return state;
        }

        /// <summary>
        /// True when the start time is after the end time, so the slice runs past the top of the
        /// time scale back to its start.
        /// </summary>
        bool CrossDays => _timeSlice.StartTime > _timeSlice.EndTime;
    }
}
