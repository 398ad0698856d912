/*
 * Shows the favourite items for the current plate id as icon widgets, built from Realm queries and
 * kept current by Realm change notifications. A subclass calls Init with its grid and id.
 * AddFavourites then tears down the old icons, subscriptions and extra Realms before querying
 * again, creating one IconWidgetView per ISystemFunction result. Taps are passed through the
 * behaviour list, and every behaviour that accepts the item acts on it. Drags dim the other icons
 * and are re-raised as StartDrag and EndDrag, and Dispose clears the grid before releasing the
 * panel's own Realm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Realms;
using Xamarin.Essentials;
using Widgets.Common;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.VideoCallElement;
using Command = Xamarin.Forms.Command;
using Grid = Xamarin.Forms.Grid;
using Widgets.Common.CommonBehaviour;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    public abstract class CameraPanel : ByMeContentView, IDraggableGrid
    {
        private Grid _grid;

        /// <summary>
        /// Total number of query results from the last AddFavourites, including results that are
        /// not ISystemFunction and so got no icon.
        /// </summary>
        private int _favouritesCount;

        private readonly Realm _realm;

        /// <summary>
        /// Realms seen on a first notification that differ from _realm; they are disposed and
        /// emptied together with the subscriptions on each clear.
        /// </summary>
        private readonly List<Realm> _favouritesRealms = new List<Realm>();

        private readonly List<IDisposable> _favouriteSubscriptions = new List<IDisposable>();

        /// <summary>
        /// Icons created by the last AddFavourites; the drag handlers, change callback and
        /// ClearFavouritesGrid all walk this list.
        /// </summary>
        private readonly List<IconWidgetView> _gridItems = new List<IconWidgetView>();

        /// <summary>
        /// OnItemTapped asks the behaviours in this order, and more than one may act on the same
        /// tap.
        /// </summary>
        private readonly List<IBehavior> _sfBehaviorList = new List<IBehavior>();
        public event EventHandler<EventArgs> StartDrag;
        public event EventHandler<EventArgs> EndDrag;
        public event EventHandler<PanelEventArgs> ButtonTapped;

        protected string idSFPlate { get; private set; }

        public CameraPanel()
        {
            // Obtained once per panel and used for every favourites query; it is released only in
            // Dispose.
            _realm = ByMeRealmProvider.GetRealm();
        }

        /// <summary>
        /// Must run before AddFavourites, since that reads idSFPlate and ClearFavouritesGrid uses
        /// _grid.
        /// </summary>
        protected void Init(Grid grid, String idSfPlate)
        {
            idSFPlate = idSfPlate;
            _grid = grid;

            InitializeBehaviors();
        }

        private void InitializeBehaviors()
        {
            _sfBehaviorList.Add(new LightBehavior());
            _sfBehaviorList.Add(new ShuttersBehavior());
            _sfBehaviorList.Add(new ClimaBehaviour());
            _sfBehaviorList.Add(new ActuatorsBehavior());
            _sfBehaviorList.Add(new AudioBehavior());
        }

        /// <summary>
        /// Only stores the new id; the grid keeps the old favourites until AddFavourites runs
        /// again.
        /// </summary>
        public void UpdateIdSfPlate(string Idsf)
        {
            idSFPlate = Idsf;
        }

        /// <summary>
        /// Rebuilds the favourites. If that gives exactly one result, it raises ButtonTapped with
        /// the panel open and rebuilds once more; with zero or two results no event is raised.
        /// </summary>
        public void DroppedInDropZone()
        {
            AddFavourites();
            if (_favouritesCount == 1)
            {
                SendButtonTappedEvent(true);
                AddFavourites();
            }
        }

        private void OnEndDrag(object sender, EventArgs e)
        {
            IconWidgetView item = (IconWidgetView)sender;
            // Opacity and redraw happen on the main thread, while EndDrag is raised on the calling
            // thread and may fire before the restore has run.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (IconWidgetView icon in _gridItems)
                {
                    icon.InvalidateSurface();
                    // The dragged icon keeps its current opacity; only the others go back to full.
                    if (item != icon)
                    {
                        icon.Opacity = 1;
                    }
                }
            });
            this.EndDrag?.Invoke(sender, EventArgs.Empty);
        }


        private void OnStartDrag(object sender, EventArgs e)
        {
            IconWidgetView item = (IconWidgetView)sender;
            foreach (IconWidgetView icon in _gridItems)
            {
                if (item != icon)
                {
                    // Other icons are dimmed to 0.4 while the dragged one is left alone; OnEndDrag
                    // restores them.
                    icon.Opacity = 0.4;
                }
            }
            this.StartDrag?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// On the first notification for a query, changes is null, so only then is the Realm of the
        /// first item, unless it is the panel's own, stored for disposal on the next clear. Empty
        /// results store nothing.
        /// </summary>
        private void Callback(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
        {
            if (changes == null)
            {
                RealmObject item = sender.FirstOrDefault();
                if (item != null && !item.Realm.IsSameInstance(_realm))
                {
                    _favouritesRealms.Add(item.Realm);
                }
            }

            // For each modified index, every icon whose model Uid matches the changed object is
            // updated in place. Icons with a null ViewModel fail the Uid check and are skipped.
            if (changes != null && changes.ModifiedIndices.Length > 0)
            {
                foreach (int index in changes.ModifiedIndices)
                {
                    foreach (IconWidgetView iconWidget in _gridItems)
                    {
                        ByMeLib.DataModel.ISystemFunction realmObject = sender[index] as ByMeLib.DataModel.ISystemFunction;
                        if (realmObject == null)
                            continue;

                        bool sameUid = iconWidget.ViewModel?.Model.Uid.Equals(realmObject.Uid) ?? false;
                        if (sameUid)
                        {
                            iconWidget.ViewModel.Update(realmObject);
                        }
                    }
                }
            }
        }

        protected void AddFavourites()
        {
            ClearFavouritesGrid();
            // Each query expression is compiled and run against _realm, giving one live collection
            // per query.
            var realmCollectionList = Queries
                .GetFavouritesItemsQueries(idSFPlate)
                .Select(x => x.Compile().Invoke(_realm))
                .ToList();

            realmCollectionList
                .ForEach(q =>
                {
                    _favouriteSubscriptions.Add(q.SubscribeForNotifications(Callback));
                });

            // Results are flattened in query order, so the index below spans all queries; for
            // example, queries with 3 and 2 results give i from 0 to 4.
            List<RealmObject> items = realmCollectionList.SelectMany(x => x).ToList();

            _favouritesCount = items.Count;

            if (_favouritesCount < 0)
                return;

            for (int i = 0; i < items.Count; i++)
            {
                // Skipped results still use up their index, so the positions passed to
                // AddItemFavouriteGrid can have gaps.
                if (!(items[i] is ByMeLib.DataModel.ISystemFunction view))
                    continue;

                IconWidgetViewModel viewModel = IconWidgetConverter.FromISystemFunction(view);
                IconWidgetView iconWidget = new IconWidgetView(viewModel) { ViewModel = viewModel };
                // The command captures this icon, so a tap hands its own widget to OnItemTapped.
                iconWidget.ViewModel.TapCmd = new Command(_ =>
                {
                    OnItemTapped(iconWidget);
                });
                // Only icons that can be favourited get drag handlers; the others can still be
                // tapped.
                if (viewModel.CanBeAddedToFavourites)
                {
                    iconWidget.StartDrag += OnStartDrag;
                    iconWidget.EndDrag += OnEndDrag;
                }

                this.AddItemFavouriteGrid(iconWidget, i);
            }
        }

        /// <summary>
        /// The base version only records the icon; i is its position in the flattened results.
        /// </summary>
        protected virtual void AddItemFavouriteGrid(IconWidgetView widgetView, int i)
        {
            _gridItems.Add(widgetView);
        }

        protected void SendButtonTappedEvent(bool isPanelOpen)
        {
            ButtonTapped?.Invoke(this, new PanelEventArgs(isPanelOpen, false));
        }

        private void OnItemTapped(IconWidgetView sender)
        {
            // Disabled icons ignore taps entirely.
            if (((Xamarin.Forms.View)sender).IsEnabled)
            {
                EventArgsItemClicked eventArgsItemClicked = new EventArgsItemClicked(sender.ViewModel);
                foreach (IBehavior item in _sfBehaviorList)
                {
                    bool toContinue = item.CanDoAction(eventArgsItemClicked);
                    if (toContinue)
                    {
                        item.DoAction(eventArgsItemClicked);
                    }
                }
            }
        }

        private void DisposeFavouriteSubcriptions()
        {
            // Subscriptions are disposed before the Realms they were opened on.
            this._favouriteSubscriptions.ForEach(s => s.TryDispose());
            this._favouriteSubscriptions.Clear();
            this._favouritesRealms.ForEach(r => r.TryDispose());
            this._favouritesRealms.Clear();
        }

        private void ClearFavouritesGrid()
        {
            DisposeFavouriteSubcriptions();

            foreach (IconWidgetView icon in _gridItems)
            {
                // Only icons actually removed from the grid are unhooked and disposed; the rest
                // are logged and then dropped from the list.
                bool rimoved = _grid.Children.Remove(icon);
                if (rimoved)
                {
                    icon.StartDrag -= this.OnStartDrag;
                    icon.EndDrag -= this.OnEndDrag;
                    icon.TryDispose();
                }
                else
                {
                    LogBroker.Instance.TraceWarning($"Cannot remove item {icon}.");
                }
            }

            _gridItems.Clear();
        }

        public override void Dispose()
        {
            ClearFavouritesGrid();
            // Runs after the clear, because the subscriptions and icons came from queries on this
            // Realm.
            _realm.TryDispose();
        }
    }
}
