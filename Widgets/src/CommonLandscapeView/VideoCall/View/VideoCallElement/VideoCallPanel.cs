using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Realms;
using Widgets.Common;
using Widgets.Common.CommonBehaviour;
using Widgets.CustomButton;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.VideoCallElement;
using Xamarin.Essentials;
using Color = Xamarin.Forms.Color;
using Command = Xamarin.Forms.Command;
using Grid = Xamarin.Forms.Grid;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    /// <summary>
    /// Base of the call panels: the fixed call buttons are the subclass's, the favourites of the
    /// plate (idSfPlate) follow them in the same grid and can be dragged out to the drop zone.
    /// </summary>
    public abstract class VideoCallPanel : ByMeContentView, IDraggableGrid
    {
        private Grid _grid;
        private readonly Realm _realm;
        private readonly List<IDisposable> _favouriteSubscriptions = new List<IDisposable>();
        private readonly List<IconWidgetView> _gridItems = new List<IconWidgetView>();
        private readonly List<IBehavior> _sfBehaviorList = new List<IBehavior>();

        protected Color _yellowColor;
        protected Color _greyColor;

        public event EventHandler<EventArgs> StartDrag;
        public event EventHandler<EventArgs> EndDrag;
        public event EventHandler<PanelEventArgs> ButtonTapped;

        protected CircularButton PanelButton { get; private set; }

        protected string IdSFPlate { get; private set; }

        protected VideoCallPanel()
        {
            _realm = ByMeRealmProvider.GetRealm();
        }

        protected void Init(CircularButton panelButton, Grid grid, string idSfPlate)
        {
            PanelButton = panelButton;
            _grid = grid;
            IdSFPlate = idSfPlate;
            _sfBehaviorList.Add(new LightBehavior());
            _sfBehaviorList.Add(new ShuttersBehavior());
            _sfBehaviorList.Add(new ClimaBehaviour());
            _sfBehaviorList.Add(new ActuatorsBehavior());
            _sfBehaviorList.Add(new AudioBehavior());
        }

        /// <summary>
        /// The plate of the call changed: the door opener and the favourites use it from now on.
        /// </summary>
        public void UpdateIdSfPlate(string idsf)
        {
            IdSFPlate = idsf;
        }

        public virtual void DroppedInDropZone()
        {
            AddFavourites();
        }

        /// <summary>
        /// Rebuilds the favourites of the plate; the previous ones and their subscriptions go
        /// first, so calling it again never doubles them.
        /// </summary>
        protected Task AddFavourites()
        {
            ClearFavouritesGrid();
            var collections = Queries
                .GetFavouritesItemsQueries(IdSFPlate)
                .Select(x => x.Compile().Invoke(_realm))
                .ToList();
            collections.ForEach(q => _favouriteSubscriptions.Add(q.SubscribeForNotifications(Callback)));

            List<RealmObject> items = collections.SelectMany(x => x).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                if (!(items[i] is ByMeLib.DataModel.ISystemFunction sf))
                    continue;

                IconWidgetViewModel viewModel = IconWidgetConverter.FromISystemFunction(sf);
                var iconWidget = new IconWidgetView(viewModel) { ViewModel = viewModel };
                iconWidget.ViewModel.TapCmd = new Command(_ => OnItemTapped(iconWidget));
                if (viewModel.CanBeAddedToFavourites)
                {
                    iconWidget.StartDrag += OnStartDrag;
                    iconWidget.EndDrag += OnEndDrag;
                }

                AddItemFavouriteGrid(iconWidget, i);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The base only keeps track of the widget; subclasses place it in their grid.
        /// </summary>
        protected virtual void AddItemFavouriteGrid(IconWidgetView widgetView, int i)
        {
            _gridItems.Add(widgetView);
        }

        protected void SendButtonTappedEvent(bool isPanelOpen, bool isSettingPanelClicked = false)
        {
            ButtonTapped?.Invoke(this, new PanelEventArgs(isPanelOpen, isSettingPanelClicked));
        }

        private void Callback(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
        {
            if (changes == null)
                return;
            foreach (int index in changes.ModifiedIndices)
            {
                if (!(sender[index] is ByMeLib.DataModel.ISystemFunction sf))
                    continue;
                foreach (var icon in _gridItems.Where(icon => icon.ViewModel?.Model.Uid == sf.Uid))
                    icon.ViewModel.Update(sf);
            }
        }

        private void OnStartDrag(object sender, EventArgs e)
        {
            foreach (var icon in _gridItems.Where(icon => icon != sender))
                icon.Opacity = 0.4;
            StartDrag?.Invoke(sender, EventArgs.Empty);
        }

        private void OnEndDrag(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (var icon in _gridItems)
                {
                    icon.InvalidateSurface();
                    if (icon != sender)
                        icon.Opacity = 1;
                }
            });
            EndDrag?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Every behaviour that accepts the tapped function runs; disabled icons ignore taps.
        /// </summary>
        private void OnItemTapped(IconWidgetView sender)
        {
            if (!sender.IsEnabled)
                return;
            var args = new EventArgsItemClicked(sender.ViewModel);
            foreach (var behavior in _sfBehaviorList.Where(b => b.CanDoAction(args)))
                behavior.DoAction(args);
        }

        private void ClearFavouritesGrid()
        {
            _favouriteSubscriptions.ForEach(s => s.TryDispose());
            _favouriteSubscriptions.Clear();
            foreach (var icon in _gridItems)
            {
                if (_grid.Children.Remove(icon))
                {
                    icon.StartDrag -= OnStartDrag;
                    icon.EndDrag -= OnEndDrag;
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
            _realm.TryDispose();
        }
    }
}
