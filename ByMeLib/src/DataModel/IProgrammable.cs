/*
 * Objects holding a list of DayTimeIntervals; the JSON variant adds two sync methods and
 * conversion to JSON.
 */
using System.Collections.Generic;

namespace ByMeLib.DataModel
{
    public interface IProgrammable
    {
        List<DayTimeIntervals> Programming { get; set; }
    }

    public interface IJsonProgrammable : IProgrammable
    {
        void SyncJsonProgramming();
        void SyncProgramming();
        string ToJson();
    }
}
