/*
 * A ListView subclass that adds no behaviour: its parameterless constructor keeps ListView's
 * default caching, and the other constructor forwards the strategy it is given.
 */
using Xamarin.Forms;

namespace Widgets.ByMeListWidget
{
    public class CacheableListView: ListView
    {
        public CacheableListView(): base()
        {

        }
        public CacheableListView(ListViewCachingStrategy strategy) : base(strategy) { 
        }
    }
}
