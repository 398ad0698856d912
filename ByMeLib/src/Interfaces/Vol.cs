/*
 * Volume stream kinds with explicit values from 0 to 2.
 */
namespace ByMeLib.Interfaces
{
    public enum Vol
    {
        Ring = 0,
        Call = 1,
        Media = 2
    }
}
