/*
 * Progress row states with fixed numbers, Undefined being the default 0.
 */
namespace Widgets.ByMeListWidget.ByMeRowWidget.ProgressRow
{
    public enum ProgressState
    {
        Undefined = 0,
        Running = 1,
        Complete = 2,
        Error = 3
    }
}
