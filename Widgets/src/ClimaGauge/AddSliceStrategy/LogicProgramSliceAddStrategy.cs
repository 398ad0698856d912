/*
 * Keeps highlighted (active) slices from overlapping as slices are added to an initially empty
 * pie. A slice with the background color but no background flag acts as an eraser: it trims,
 * splits or drops each active slice it overlaps. Background slices are simply appended. An active
 * slice is appended and then merged with the active slices it overlaps. Both paths rebuild the
 * list by removing every non-background slice and appending the recomputed actives, so background
 * slices survive in their order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Widgets.ClimaGauge.AddSliceStrategy
{
    public class LogicProgramSliceAddStrategy : IAddSliceStrategy
    {
        public List<Slice> InitPie()
        {
            return new List<Slice>();
        }

        public void Add(Slice newSlice, List<Slice> existingSlices)
        {
            if (!newSlice.IsActive && !newSlice.IsBackground)
                AdjustActiveSlices(newSlice, existingSlices);
            else
            {
                existingSlices.Add(newSlice);
                if (newSlice.IsActive)
                    MergeActiveSlices(existingSlices);
            }
        }

        void AdjustActiveSlices(Slice target, List<Slice> slices)
        {
            if (target == null || target.IsActive)
                return;

            var newActiveSlices = new List<Slice>();
            var actives = slices.FindAll(x => x.IsActive);

            foreach (var dest in actives)
            {
                // Intersect reports where target's own endpoints sit inside dest. For example,
                // Start means only target's start lies inside, so dest keeps the part before it.
                var state = target.Intersect(dest);

                // A Covers result matches no case, so that dest is not carried over.
                switch (state)
                {
                    case Slice.IntersectState.None:
                        // Neither endpoint of target lies in dest. The reverse check separates a
                        // disjoint dest, which is kept as is, from a dest lying inside target,
                        // which is dropped.
                        if (dest.Intersect(target) == Slice.IntersectState.None)
                            newActiveSlices.Add(dest);
                        break;
                    case Slice.IntersectState.Start:
                        var s = new Slice(dest.StartSliceAngle, target.StartSliceAngle);
                        newActiveSlices.Add(s);
                        break;
                    case Slice.IntersectState.End:
                        var e = new Slice(target.EndSliceAngle, dest.EndSliceAngle);
                        newActiveSlices.Add(e);
                        break;
                    case Slice.IntersectState.Compress: // è azzerata la vecchia
                        // Compress and Bridge keep the arc from target's end round to its start,
                        // the part of the circle target leaves free.
                        var emptySlice = new Slice(target.EndSliceAngle, target.StartSliceAngle);
                        newActiveSlices.Add(emptySlice);
                        break;
                    case Slice.IntersectState.Covered: // divido
                        var s1 = new Slice(dest.StartSliceAngle, target.StartSliceAngle);
                        var e1 = new Slice(target.EndSliceAngle, dest.EndSliceAngle);
                        newActiveSlices.Add(s1);
                        newActiveSlices.Add(e1);
                        break;
                    case Slice.IntersectState.Bridge:
                        var bridgeSlice = new Slice(target.EndSliceAngle, target.StartSliceAngle);
                        newActiveSlices.Add(bridgeSlice);
                        break;
                    case Slice.IntersectState.Internal:
                        break;
                }
            }

            // Pieces with equal start and end angles are dropped, e.g. when target's end meets
            // dest's end exactly.
            newActiveSlices.RemoveAll(x => x.StartSliceAngle == x.EndSliceAngle);
            foreach (var s in newActiveSlices)
                s.IsActive = true;

            slices.RemoveAll(x => !x.IsBackground);
            slices.AddRange(newActiveSlices);
        }

        void MergeActiveSlices(List<Slice> slices)
        {
            var toBeRemoved = new List<Slice>();
            var actives = slices.FindAll(x => x.IsActive);

            foreach (var t in actives)
            {
                // Contains uses Slice.Equals, which compares formatted times, so a slice with the
                // same times as one already absorbed is skipped too.
                if (!toBeRemoved.Contains(t))
                {
                    // Overlaps are collected once, against t's bounds at this point. t != y
                    // compares references, since Slice does not overload ==.
                    var result = actives.FindAll(y => y.Intersect(t) != Slice.IntersectState.None && !toBeRemoved.Contains(y) && t != y);
                    foreach (var r in result)
                    {
                        // The state is recomputed against t as it grows, so later overlaps see t's
                        // widened bounds. Start extends t's end to r's end, End pulls t's start
                        // back, and a wrapping overlap makes t the full circle from 0 to
                        // GaugeInDegrees.
                        switch (r.Intersect(t))
                        {
                            case Slice.IntersectState.Start:
                                t.EndSliceAngle = r.EndSliceAngle;
                                break;
                            case Slice.IntersectState.End:
                                t.StartSliceAngle = r.StartSliceAngle;
                                break;
                            case Slice.IntersectState.Bridge:
                            case Slice.IntersectState.Compress:
                                t.StartSliceAngle = 0f;
                                t.EndSliceAngle = ProgrammingGauge.GaugeInDegrees;
                                break;
                            case Slice.IntersectState.Covers:
                                t.StartSliceAngle = r.StartSliceAngle;
                                t.EndSliceAngle = r.EndSliceAngle;
                                break;
                            case Slice.IntersectState.Internal:
                            case Slice.IntersectState.Covered:
                                break;
                        }
                    }
                    toBeRemoved.AddRange(result);
                }
            }

            foreach (var x in toBeRemoved)
                actives.RemoveAll(y => x == y);

            slices.RemoveAll((x) => { return !x.IsBackground; });
            slices.AddRange(actives);
        }
    }
}
