/*
 * Immutable pair of an index and a total, both set in the constructor and read-only afterwards.
 */
namespace Widgets.LeftTopMenuWidget
{
    public class LeftTopMenuWidgetScrollEventArgs
    {
        public int Index { get; }

        public int Total { get; }

        public LeftTopMenuWidgetScrollEventArgs(
            int index,
            int total)
        {
            Index = index;
            Total = total;
        }
    }
}
