/*
 * A ListView whose parameterless constructor recycles both cells and their templates; the second
 * constructor lets a caller choose another strategy.
 */
using Xamarin.Forms;

namespace Widgets.ByMeListWidget
{
    public class CachedListView: ListView
    {
        public CachedListView() : base(ListViewCachingStrategy.RecycleElementAndDataTemplate) { }
        public CachedListView(ListViewCachingStrategy strategy) : base(strategy) { }
    }
}
