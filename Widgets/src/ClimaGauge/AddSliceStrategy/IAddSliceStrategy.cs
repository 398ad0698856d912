/*
 * Slice strategy contract: InitPie builds a starting slice list, and Add takes a new slice with
 * the current list.
 */
using System.Collections.Generic;

namespace Widgets.ClimaGauge.AddSliceStrategy
{
    public interface IAddSliceStrategy
    {
        List<Slice> InitPie();

        void Add(Slice newSlice, List<Slice> existingSlices);
    }
}
