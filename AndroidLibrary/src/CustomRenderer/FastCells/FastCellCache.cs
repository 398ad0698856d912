using System.Collections.Generic;
using Android.Views;
using ByMeLib.Common;
using Widgets.ByMeListWidget.ByMeRowWidget;

namespace AndroidLibrary.CustomRenderer.FastCells
{
    /// <summary>
    /// The cells FastCellRenderer built, list by list (a list is its native parent view), each with
    /// the native view it owns, so that a view Android hands back for reuse gets its own cell again.
    /// </summary>
    public class FastCellCache : IFastCellCache
    {
        public static FastCellCache Instance { get; } = new FastCellCache();

        private readonly Dictionary<ViewGroup, CellCache> _caches = new Dictionary<ViewGroup, CellCache>();

        public CellCache GetCellCache(ViewGroup parent)
        {
            lock (_caches)
            {
                if (!_caches.TryGetValue(parent, out var cache))
                {
                    cache = new CellCache();
                    _caches[parent] = cache;
                }
                return cache;
            }
        }

        public void FlushAllCaches()
        {
            lock (_caches)
            {
                _caches.Clear();
            }
        }

        public class CellCache
        {
            private readonly Dictionary<View, FastCell> _cells = new Dictionary<View, FastCell>();

            public bool IsCached(View view) => _cells.ContainsKey(view);

            public void CacheCell(FastCell cell, View view) => _cells[view] = cell;

            /// <summary>The view's own cell shows the new item.</summary>
            public void RecycleCell(View view, FastCell newCell) => _cells[view].BindingContext = newCell.BindingContext;
        }
    }
}
