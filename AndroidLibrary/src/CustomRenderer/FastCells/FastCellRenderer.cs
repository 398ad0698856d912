/*
 * Renders FastCell list rows on Android and reuses native views through a cache kept per parent
 * view. When the offered view is known to that cache, the cache rebinds it to the new cell.
 * Otherwise a fresh cell of the item's type is built, given the item's binding context and parent,
 * and prepared. It is then rendered by the base renderer, and the resulting view is stored in the
 * cache with it.
 */
using System;
using ByMeLib.Common;
using Android.Content;
using Android.Views;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


namespace AndroidLibrary.CustomRenderer.FastCells
{
    public class FastCellRenderer : ViewCellRenderer
    {                
        public FastCellRenderer()
        {
            
        }

        /// <summary>
        /// Constructor used by Xamarin.Android when it wraps an existing Java object; the handle
        /// and ownership are not used.
        /// </summary>
        public FastCellRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        protected override Android.Views.View GetCellCore(Xamarin.Forms.Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            var cachedData = FastCellCache.Instance.GetCellCache(parent);
            var fastCell = item as FastCell;

            Android.Views.View h = convertView;
            // Only views that were produced and cached here are recycled; any other view goes
            // through the full build path.
            if (h != null && cachedData.IsCached(h))
            {
                cachedData.RecycleCell(h, fastCell);
            }
            else
            {
                // The item's type needs a public parameterless constructor and must derive from
                // FastCell, or the cast throws.
                var cellToCache = (FastCell)Activator.CreateInstance(item.GetType());
                cellToCache.BindingContext = item.BindingContext;
                cellToCache.Parent = item.Parent;
                
                if (!cellToCache.IsInitialized)
                {
                    cellToCache.PrepareCell();
                }

                h = base.GetCellCore(cellToCache, convertView, parent, context);
                
                cachedData.CacheCell(cellToCache, h);
            }

            return h;
        }
    }
}
