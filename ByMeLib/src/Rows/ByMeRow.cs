using ByMeLib.Common;

namespace ByMeLib.Rows
{
    /// <summary>
    /// A row of the app's lists: a FastCell that the platform shows without its list's selection
    /// highlight.
    /// </summary>
    public abstract class ByMeRow : FastCell
    {
    }
}
