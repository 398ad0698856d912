/*
 * Automatic and forced on/off line states, plus a DEFAULT state.
 */
namespace ByMeLib.Enum
{
    public enum LineState
    {
        AUTO_ON,
        AUTO_OFF,
        FORCED_ON,
        FORCED_OFF,
        DEFAULT
    }
}
