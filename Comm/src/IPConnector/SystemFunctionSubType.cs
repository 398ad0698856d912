/*
 * Single string constant for a system function subtype, named like SF_ types.
 */
namespace Comm.IPConnector
{
    public struct SystemFunctionSubType
    {
        public const string SF_SUBTYPE_LIGHT = "SF_Light_Switch";
    }
}
