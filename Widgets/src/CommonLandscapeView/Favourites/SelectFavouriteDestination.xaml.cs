/*
 * A full-screen page that lets the user pick a target and either save it as a favourite or place
 * it in the ambient view. The constructor builds the close command first, then the bound model,
 * which receives that command for its top-bar left button. A grid tap sends ambient and intercom
 * entries to AddtoView, which packs a new element into the next free grid slot in a Realm write.
 * Every other entry is stored through DataManager.AddFavourite, after which the app returns home.
 * The close button, the back button and the favourite path all run the same close command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.TopBar;
using ByMeLib.Helper;
using ByMeLib.DataModel;
using Comm.Common;
using ByMeLib.Database;
using System.Linq;
using ByMeLib.Resx;
using Widgets.IconWidgetsView;
using ByMeLib.NavigationManager;
using static ByMeLib.Constants;
using Widgets.CommonLandscapeView.Ambient;
using Widgets.CustomButton;
using ByMeLib.ExtensionsAndUtils;
using Widgets.ByMeGridWidget;
using ByMeLib;
using Widgets.PopUps;
using System.Windows.Input;
namespace Widgets.CommonLandscapeView.Favourites
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectFavouriteDestination : ByMeContentPage
    {
        private SelectFavouriteDestinationModel _model;

        /// <summary>
        /// Set on the first run of the close command so that later runs, from any of the three
        /// routes that reach it, do nothing.
        /// </summary>
        private bool _isCloseButtonClicked;

        private ICommand _closeCommand;

        private readonly string _uid;

        private readonly ItemsCategory _itemsCategory;

        private readonly bool _isPlateCamera;

        /// <summary>
        /// Set by the first grid tap to block further taps; only closing the error popup clears it
        /// again.
        /// </summary>
        private bool _alreadyTapped;
        
        private readonly Realms.Realm _realm;
        
        public SelectFavouriteDestination(string uid, ItemsCategory itemsCategory, bool isPlateCamera)
        {
            InitializeComponent();

            _uid = uid;
            _itemsCategory = itemsCategory;
            _isPlateCamera = isPlateCamera;
            _realm = _realm = ByMeRealmProvider.GetRealm();

            NavigationPage.SetHasNavigationBar(this, false);

            // Must run before InitializeVm, because the model copies _closeCommand into
            // LeftButtonTopBarTapped and would otherwise get null.
            InitializeCommands();

            InitializeVm();

            BindingContext = _model;
        }

        private void InitializeVm()
        {
            _model = new SelectFavouriteDestinationModel(_realm, _uid, _itemsCategory)
            {
                TopBarVisibilityMask = "10010",

                TopBarSVGLeftImage = "SS_home_close",

                LeftButtonTopBarTapped = _closeCommand,
            };
        }

        private void InitializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    _realm.TryDispose();

                    Navigation.RemovePage(this);
                }
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout passes can report zero or negative sizes, so the model is given only a real
            // size.
            if (width > 0 && height > 0)
            {
                Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());

                _model.SetSize(width, height);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Subscribed on each appearance and removed on each disappearance, so the handler is
            // attached at most once while the page is shown.
            CloseButton.Clicked += CloseButton_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null)
            {
                CloseButton.Clicked -= CloseButton_Clicked;
            }
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // The close command removes the page, which is the back's whole work (the base handling
            // would then take the back on to the activity and close the app).
            _closeCommand.Execute(null);

            return true;
        }

        private void ScrollingGrid_ItemTapped(object sender, EventArgsGridItemClicked e)
        {
            // Guards against double taps starting two adds or two popups before navigation
            // finishes.
            if (_alreadyTapped) return;
            _alreadyTapped = true;


            // Matched against localized resource titles, so these entries go to the ambient view
            // and never become favourites.
            if (e.ViewModel.Title == AppResources.AmbientView || e.ViewModel.Title == AppResources.IntercomsFavourite)
            {
                AddtoView();
                return;
            }

            var uid = (e.ViewModel.Model as IPlantObject)?.Uid;

            // The limit check needs a plant-object uid; entries without one fall to the else
            // branch.
            if (e.ViewModel.Model is SfDataVideoEntryphone model && uid != null)
            {
                // A plate camera (type "SF_Plate") can only be added while the model still allows
                // it. Any other entry-phone model is added directly.
                if (!"SF_Plate".Equals(model.Sftype) || _model.CanAddFavourites(uid))
                {
                    AddFavourite(uid, _uid);
                }
                else
                {
                    var errorMessage = String.Format(AppResources.MaxTargaFavoritesError, model.Name);
                    ErrorView(errorMessage);
                }
            }
            else
            {
                AddFavourite(uid, _uid);
            }
        }

          
        /// <summary>
        /// sistema di aggiunta sistemi nella vista ambienti
        /// </summary>
        private void AddtoView()
        {
            if (_model.AmbientViewDataModel != null)
            {
                // Slots start at column 2 in landscape and column 1 otherwise, and each slot is 5
                // or 3 columns wide, so a row holds floor(NumberOfSquareWidth / width) slots.
                int xPos = UIMeasure.DeviceType.IsLandscapeDevice() ? 2 : 1;
                int yPos = 1;
                int initializeCounter = 0;
                var doubleSatndard = UIMeasure.DeviceType.IsLandscapeDevice() ? 5D : 3D;
                int standardAdd = (int)Math.Floor(UIMeasure.AmbientViewMeasures.NumberOfSquareWidth / doubleSatndard);
                // The existing element count tells SelectAmbients how many slots are already
                // taken, so the new element lands in the next one.
                var newElement = SelectAmbients(_model.SystemFunctionData, ref xPos, ref yPos, ref initializeCounter, standardAdd, _model.AmbientViewDataModel.Elements.Count);

                // A separate Realm instance is opened for this write and disposed in the finally
                // block whether or not the write succeeds.
                var realm = ByMeRealmProvider.GetRealm();
                try
                {
                    using (var transaction = realm.BeginWrite())
                    {
                        _model.AmbientViewDataModel.Elements.Add(newElement);
                        transaction.Commit();
                    }
                    // forza il refresh della pagina "ambienti"
                    realm.Write(() => _model.AmbientViewDataModel.IsAmbientViewEnabled = !_model.AmbientViewDataModel.IsAmbientViewEnabled );

                   var widget = new AmbientViewWidget(
                        _model.AmbientViewDataModel.PrimaryKey,
                        true,
                        ((ILocalizeable)_model.SystemFunctionData).TryGetLocalizedName(),
                        Widgets.Common.Utils.HandlerMap);

                    // The page is removed directly instead of through the close command, so
                    // _isCloseButtonClicked stays false on this path.
                    Application.Current.MainPage.Navigation.TryPushAsync(widget);
                    Navigation.RemovePage(this);

                }
                catch (Exception e)
                {
                    e.TraceException();
                }
                finally
                {
                    realm.TryDispose();
                }
                
              
            }

        }
        
        /// <summary>
        /// algoritimo di impacchettamento nella vista ambienti
        /// </summary>
        private AmbientViewElementModel SelectAmbients(ISystemFunction sf, 
            ref int xPos, 
            ref int yPos, 
            ref int counter, 
            int numberOfElementInARow, 
            int numberOfOldelements)
        {
            // Walks past each existing element, stepping right one slot and wrapping to a new row,
            // 3 units lower, when the counter reaches a multiple of the row size;
            // numberOfElementInARow must be at least 1. Example in landscape with
            // NumberOfSquareWidth 20: the row size is 4 and the start is (2,1). Five old elements
            // move x through 7, 12 and 17; at the fourth the row wraps to (2,4), and at the fifth
            // x steps to 7, so the new element gets (7,4).
            for (int i = 0; i < numberOfOldelements; i++)
            {
                counter++;
                if (counter % numberOfElementInARow == 0)
                {
                    xPos = UIMeasure.DeviceType.IsLandscapeDevice() ? 2 : 1;
                    yPos = yPos + 3;
                    continue;
                }
                else
                {
                    xPos = xPos + (UIMeasure.DeviceType.IsLandscapeDevice() ? 5 : 3);
                    continue;
                }
            }

            return new AmbientViewElementModel()
            {
                SfUniqueId = sf.Uid,
                ItemCategoryInt = (int)sf.Category,
                XPos = xPos,
                YPos = yPos,
                ShowConfiguration = (int)sf.Category == (int)ItemsCategory.Aoip
            };
        }

        /// <summary>
        /// aggiunta come preferiti
        /// </summary>
        private void AddFavourite(string parentUid, string favouriteUid)
        {
            DataManager.Instance.AddFavourite(parentUid, favouriteUid, _itemsCategory, _isPlateCamera);
            // Both navigation streams are invalidated so that home, reached next, is built with
            // the new favourite.
            NavigationStreamFactory.Left.InvalidateAll();
            NavigationStreamFactory.Navigation.InvalidateAll();

            NavigationManager.Instance.GoHome();

            // Runs last so the page is removed after the move home has been requested.
            _closeCommand.Execute(null);
        }

        /// <summary>
        /// albero di errori avviato quando si tenta di aggiungere un oggetto ai preferiti e non può
        /// </summary>
        private void ErrorView(string errorMessage)
        {
            var page = new ErrorPopUp(false)
            {
                IsAcceptButtonVisible = false,
                IsCloseButtonVisible = false,
                ErrorPopUpTitle_ET1 = "Errore",
                IsSuggestionVisible = false,
                PopUp_ET2_Text = errorMessage,
                IsTimeOutVisible = false,
                B2IsVisible = false,
                B1Text = "Chiudi"
            };

            // Declared as null first so that the lambda can refer to itself and unsubscribe after
            // the first click.
            EventHandler onCloseClicked = null;
            onCloseClicked = (s, a) =>
            {
                // Clearing the tap guard lets the user choose another entry after the limit error.
                _alreadyTapped = false;

                // Removal and the push below are queued on the main thread, because navigation
                // changes must happen there.
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => Navigation.RemovePage(page));
                page.B1Cliked -= onCloseClicked;
            };
            page.B1Cliked += onCloseClicked;

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(page));

        }
        public override void Dispose()
        {
            // The same Realm is also disposed by the close command, so this call can happen on an
            // instance that is already disposed.
            _realm.TryDispose();
        }
    }
}
