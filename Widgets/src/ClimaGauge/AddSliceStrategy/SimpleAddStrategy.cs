/*
 * Starts from an empty list and appends each slice unchanged, with no splitting, merging or
 * recoloring.
 */
using System.Collections.Generic;

namespace Widgets.ClimaGauge.AddSliceStrategy
{
    public class SimpleAddStrategy : IAddSliceStrategy
    {
        public List<Slice> InitPie()
        {
            return new List<Slice>();
        }

        public void Add(Slice newSlice, List<Slice> existingSlices)
        {
            existingSlices.Add(newSlice);
        }
    }
}
