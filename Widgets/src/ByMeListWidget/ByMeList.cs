using System;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget
{
    /// <summary>
    /// List of RowModels, each shown by the row kind its category names; taps on a row's buttons come
    /// out as IconTapped.
    /// </summary>
    public class ByMeList : CachedListView
    {
        public event EventHandler<ByMeRowIconTapped> IconTapped;

        public ByMeList() : this(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
        }

        public ByMeList(ListViewCachingStrategy strategy) : base(strategy)
        {
            ItemTemplate = new ByMeListTemplateSelector();
            HasUnevenRows = true;
            SeparatorVisibility = SeparatorVisibility.None;
            SelectionMode = ListViewSelectionMode.None;
        }

        public void ByMeList_IconTapped(object sender, ByMeRowIconTapped e) => IconTapped?.Invoke(sender, e);
    }
}
