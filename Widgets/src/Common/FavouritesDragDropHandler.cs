using System;
using Xamarin.Forms;

using Comm.Log;
using Widgets.CommonLandscapeView.Favourites;
using Widgets.CommonLandscapeView.VideoCall.OutgoingCall;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.ViewModels;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using static ByMeLib.Constants;
using System.Linq;


namespace Widgets.Common
{
    /// <summary>
    /// Switches a drop zone between deleting and adding favourites depending on the current page.
    /// Dispose must be called to detach grid, drop zone and message subscriptions.
    /// </summary>
    public class FavouritesDragDropHandler : IDisposable
    {

        public CurtainDropZone DropZone { get; }

        private readonly Page _page;
        private readonly BaseViewModel _vm;
        private readonly IDraggableGrid _grid;

        private const int ANIMATION_DURATION = 250;
        private const string IconDeleteFavorites = "delete";
        private const string IconAddFavourites = "SS_header_preferiti";

        private bool _isInsideVideoentryPhone;
        private readonly string _IdSFParent;

        /// <param name="dropZone"> CurtainDropZone in searching page.</param>
        /// <param name="grid"> DragAndDropEmbeddableGrid on searching page.</param>
        /// <param name="page"> the Page.</param>
        /// <param name="vm"> View model of page.</param>
        /// <param name="idSFParent"> the id to not cancel, know as IdSF, used in cases when an item is contained under another one (inside an Art270).</param>
        public FavouritesDragDropHandler(CurtainDropZone dropZone, IDraggableGrid grid, Page page, BaseViewModel vm, string idSFParent = null)
        {
            this.DropZone = dropZone;
            this._grid = grid;
            this._page = page;
            this._vm = vm;
            this._IdSFParent = idSFParent;

            // Starts in delete mode; OnStartDrag resets the icon and title on every drag.
            DropZone.BuildCurtainDropZone(IconWidgetShape.Circle,
                                              IconDeleteFavorites, //icon name
                                              AppResources.DeleteHomeFavorite); //text in the drop zone
            DropZone.FontSize = _vm.TitleSize; //font size, now is valued with the big font size

            //Use Information function to determinate the device type, not device visual style
            if (DeviceInfoMobile.IsIOS)
            {
                //Ondragbroke won't be fired when app goes background
                MessagingCenter.Subscribe<object>(this, "EnteringBackground", (_) =>
                {
                    LogBroker.Instance.TraceInfo("Recieved EnteringBackground message - FavouritesDragAndDropHandler");
                    EndDrag();
                });
            }
        }

        public void SetupInteractions()
        {
            // With no grid or drop zone nothing is wired, yet Dispose still dereferences both.
            if (_grid == null || DropZone == null)
                return;

            _grid.StartDrag += OnStartDrag;
            _grid.EndDrag += OnEndDrag;
            DropZone.EnterElementInDropZone += OnEnterDropZone;
            DropZone.ExitElementInDropZone += OnExitDropZone;
            DropZone.Dropped += OnDrop;
        }


        private void OnDrop(object sender, EventArgsDragAndDrop e)
        {
            LogBroker.Instance.TraceDebug("OnDrop start");

            // The drop zone is hidden before any deletion or navigation runs.
            EndDrag();

            //If the drop operation takes place on home page then delete from favourites
            if (ByMeLib.NavigationManager.NavigationManager.Instance.IsInHome())
            {
                // e.ItemsCategory.Value throws if the dropped item has no category.
                DataManager.DeleteFavourite(_IdSFParent, e.Id, e.ItemsCategory.Value);
                // Invalidates the home favourites stream so the home grid reloads without the
                // deleted item.
                Widgets.ByMeGridWidget.NavigationStreamFactory.Navigation.Invalidate(ItemsCategory.HomeLogin);
                ByMeLib.NavigationManager.NavigationManager.Instance.GoHome();
            }
            else if (Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault()?.GetType() == typeof(OutgoingCall))
            {
                DataManager.DeleteFavourite(_IdSFParent, e.Id, e.ItemsCategory.Value);
                _grid.DroppedInDropZone();
            }
            else
            {             
                //Else show popup for searching destination
                _page.Navigation.TryPushAsync(new SelectFavouriteDestination(e.Id, e.ItemsCategory.Value, e.ItemsCategory == ItemsCategory.VideoentryPhone && _isInsideVideoentryPhone));
            }

            LogBroker.Instance.TraceDebug("OnDrop start");
        }


        private void OnExitDropZone(object sender, EventArgs e)
        {
            LogBroker.Instance.TraceDebug("OnExitDropZone start");

            DropZone.OnExit();

            LogBroker.Instance.TraceDebug("OnExitDropZone end");
        }

        private void OnEnterDropZone(object sender, EventArgs e)
        {
            LogBroker.Instance.TraceDebug("OnEnterDropZone start");

            DropZone.OnEnter();

            LogBroker.Instance.TraceDebug("OnEnterDropZone end");
        }

        private void OnEndDrag(object sender, EventArgs e)
        {
            EndDrag();
        }

        /// <summary>
        /// Slides the drop zone up by its own height over 250 ms and resets its hover state;
        /// reached from end-drag, drop and iOS backgrounding.
        /// </summary>
        private void EndDrag()
        {
            LogBroker.Instance.TraceDebug("EndDrag start");

            //Hide the drop Zone
            DropZone.TranslateTo(0, -DropZone.Height, ANIMATION_DURATION);
            DropZone.OnExit();

            LogBroker.Instance.TraceDebug("EndDrag end");
        }

        private void OnStartDrag(object sender, EventArgs e)
        {
            LogBroker.Instance.TraceDebug("OnStartDrag start");

            //Specify the delete mode to know if is visualized in HOME or in other part of application
            if (ByMeLib.NavigationManager.NavigationManager.Instance.IsInHome()
                || Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault()?.GetType() == typeof(OutgoingCall))
            {
                this._isInsideVideoentryPhone = false;
                DropZone.SetSvg(IconDeleteFavorites);
                DropZone.SetTitle(AppResources.DeleteHomeFavorite);
            }

            else
            {

                // Recorded at drag start because navigation can change before the drop.
                this._isInsideVideoentryPhone = ByMeLib.NavigationManager.NavigationManager.Instance.Stack.LastOrDefault()?.SelectedItem?.Category == ItemsCategory.VideoentryPhonePage;
                DropZone.SetSvg(IconAddFavourites);
                DropZone.SetTitle(AppResources.AddFavourite);
            }

            //Show the drop Zone
            DropZone.TranslateTo(0, DropZone.Height, ANIMATION_DURATION);

            LogBroker.Instance.TraceDebug("OnStartDrag end");
        }
        public void Dispose()
        {
            _grid.StartDrag -= OnStartDrag;
            _grid.EndDrag -= OnEndDrag;
            DropZone.EnterElementInDropZone -= OnEnterDropZone;
            DropZone.ExitElementInDropZone -= OnExitDropZone;
            DropZone.Dropped -= OnDrop;
            if (DeviceInfoMobile.IsIOS)
            {
                MessagingCenter.Unsubscribe<object>(this, "EnteringBackground");
            }
        }
    }
}
