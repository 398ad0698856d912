/*
 * A plant object that is comparable to other system functions and exposes its states, commands and
 * a PopForwardLevel flag.
 */
using System;
using System.Collections.Generic;

namespace ByMeLib.DataModel
{
    public interface ISystemFunction : IPlantObject, IComparable<ISystemFunction>
    {
        IList<StateSFData> States { get; }
        IList<ActionCommand> Commands { get; }
        bool PopForwardLevel { get; }
    }
}
