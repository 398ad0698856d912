/*
 * Extends system functions with settable IdAmbient, Sftype, Sstype and Name values.
 */
using ByMeLib.DataModel;
using ByMeLib.Enum;

namespace ByMeLib.DataModel
{
    public interface ISystemFunctionData: ISystemFunction
    {
        int? IdAmbient { get; set; }
        string Sftype { get; set; }
        string Sstype { get; set; }
        string Name { get; set; }
    }
}
