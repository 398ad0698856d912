using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using Widgets.ByMeGridWidget.Caching;
using static ByMeLib.Constants;

namespace Widgets.ByMeGridWidget
{
    /// <summary>
    /// The tiles of one navigation level: one part per query, in the order the queries were
    /// given. Parts are shared through a cache between streams asking for the same query, unless
    /// the stream bypasses it.
    /// </summary>
    public sealed class NavigationStream : IDisposable
    {
        static readonly NavigationPartsCache PartsCache = new NavigationPartsCache();

        public (ItemsCategory? Category, string Label, Type ExtendedType, ItemsCategory ExtendedCategory) Key { get; }

        public IList<NavigationStreamPart> Parts { get; }

        /// <summary>
        /// The command the grid gives every tile of this stream.
        /// </summary>
        public ICommand ItemTapHandler { get; }

        public bool IsLeft { get; }

        bool BypassCache { get; }

        /// <summary>
        /// Functions already picked for a scenery (see UpdateSelectionScenery).
        /// </summary>
        public List<ISystemFunction> ScenerySelectedElements { get; set; }

        /// <summary>
        /// Raised whenever the tiles of any part change.
        /// </summary>
        public event EventHandler ItemsChanged;

        public NavigationStream(
            (ItemsCategory? Category, string Label, Type ExtendedType, ItemsCategory ExtendedCategory) key,
            IEnumerable<Expression<Func<Realm, IQueryable<RealmObject>>>> queries,
            List<ISystemFunction> scenerySelectedElements,
            ICommand itemTapHandler,
            bool bypassCache,
            bool isLeft)
        {
            Key = key;
            ScenerySelectedElements = scenerySelectedElements;
            ItemTapHandler = itemTapHandler;
            BypassCache = bypassCache;
            IsLeft = isLeft;
            Parts = new List<NavigationStreamPart>();

            var orderId = 0;
            foreach (var query in queries ?? Enumerable.Empty<Expression<Func<Realm, IQueryable<RealmObject>>>>())
            {
                var part = BypassCache ? new NavigationStreamPart(query, this, orderId) : PartsCache.Sub(query, this, orderId);
                part.Items.CollectionChanged += OnPartItemsChanged;
                Parts.Add(part);
                orderId++;
            }

            UpdateSelectionScenery();
        }

        /// <summary>
        /// The tiles of all parts, part after part.
        /// </summary>
        public IList<OrderedViewModel> Items => Parts.SelectMany(p => p.Items.ToList()).OrderBy(x => x.OrderId).ToList();

        /// <summary>
        /// In a scenery selection the picked functions show solid and can be dragged away; the
        /// others show transparent. Without a selection nothing changes.
        /// </summary>
        public void UpdateSelectionScenery()
        {
            if (ScenerySelectedElements == null)
                return;

            var uids = new HashSet<string>(ScenerySelectedElements.Select(x => x.Uid));
            foreach (var item in Items)
            {
                if (item.ViewModel?.Model == null)
                    continue;
                var selected = uids.Contains(item.ViewModel.Model.Uid);
                item.ViewModel.IsTrasparent = !selected;
                item.ViewModel.CanBeAddedToFavourites = selected;
            }
        }

        public void Refresh()
        {
            foreach (var part in Parts)
                part.Refresh();
        }

        void OnPartItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateSelectionScenery();
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            foreach (var part in Parts)
            {
                part.Items.CollectionChanged -= OnPartItemsChanged;
                if (BypassCache)
                    part.TryDispose();
                else
                    PartsCache.Unsub(part, this);
            }
            Parts.Clear();
        }
    }
}
