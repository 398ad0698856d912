/*
 * A page for choosing which video camera, if any, is linked to one zone. The constructor builds
 * one tile per camera, then preselects the zone's stored camera or the no-camera entry. Tapping a
 * tile changes only the pending choice held in _selectedCamera. Accept replaces the stored link
 * through DataManager, and close leaves it unchanged. The top bar, the on-page buttons and the
 * back key all run the same two guarded commands, each of which removes the page and disposes it.
 */
using System.Linq;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Resx;
using Comm.Common;
using Realms;
using System.Windows.Input;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ScrollingGridWidget;
using Widgets.IconWidgetsView;
using Widgets.TopBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoCameraAssociation : ByMeContentPage, ILogoutFromSeldatix
    {
        private VideoCameraAssociationModel _model;

        private readonly int _zoneIdsf;
        /// <summary>
        /// Holds -1 when no camera is chosen; otherwise it holds the Idsf of the chosen camera,
        /// which accept then stores.
        /// </summary>
        private int _selectedCamera;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;

        /// <summary>
        /// The cameras wrapped by the tiles are read from this realm, so it stays open for the
        /// page's life and is released in Dispose.
        /// </summary>
        private Realm _persistentRealm;

        /// <summary>
        /// These flags make each command run only once, so a second tap cannot remove or dispose an
        /// already closed page.
        /// </summary>
        private bool _isAcceptButtonClicked = false;
        private bool _isCloseButtonClicked = false;


        public VideoCameraAssociation(int zoneIdsf)
        {
            InitializeComponent();

            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                TitleLabel.Text = string.Empty;
            }

            NavigationPage.SetHasNavigationBar(this, false);
            InizializeVm();
            _zoneIdsf = zoneIdsf;

            var realm = ByMeRealmProvider.GetRealm();
            // Only the first link found for the zone is used for the preselection.
            var zonecamera = realm.GetAllZoneCameraAssociation().FirstOrDefault(a => a.ZoneIdsf == _zoneIdsf);
            if (zonecamera != null)
            {
                VideoCameraScrollingGrid.SelectSfElement(zonecamera.CameraIdsf);
                _selectedCamera = zonecamera.CameraIdsf;
            }
            else
            {
                VideoCameraScrollingGrid.SelectNoSfElement(AppResources.NoCameraIconTitle);
                _selectedCamera = -1;
            }

            //nessun selezionato è sempre disponibile
            if (Constants.UIMeasure.DeviceType == DeviceType.Phone)
            {
                VideoCameraScrollingGrid.VisibleRows = 3;
            }

            // This realm serves only the lookup above, unlike _persistentRealm.
            realm.TryDispose();
        }

        private void InizializeVm()
        {
            _model = new VideoCameraAssociationModel();
            _persistentRealm = ByMeRealmProvider.GetRealm();
            _model.VideoCameras =
                _persistentRealm
                .GetAllCameraVideoentryphone()
                .ToList<SfDataVideoEntryphone>()
                .Select(x => new IconWidgetViewModel(x, true)
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Square,
                    SvgName = "SC_Telecamere",
                    Title = x.TryGetLocalizedName(),
                    IsTrasparent = true
                }).ToList();

            BindingContext = _model;

            TopBar.VisibilityMask = "10011";
            _model.TopBarSVGRightImage = "SS_home_confirm";
            _model.TopBarSVGLeftImage = "SS_home_close";
            _closeCommand = _model.LeftButtonTopBarTapped = new Command(() =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    Navigation.RemovePage(this);
                    Dispose();
                }

            });

            // The command reads _zoneIdsf when it runs, not when it is created, so it sees the
            // value the constructor assigned after this method returned.
            _acceptCommand = _model.RightButtonTopBarTapped = new Command(() =>
            {
                if (!_isAcceptButtonClicked)
                {
                    _isAcceptButtonClicked = true;
                    // The zone's existing link is always deleted before a new one is added, so
                    // choosing the no-camera entry clears it. For example, if camera 7 is stored
                    // and the user accepts no camera, the link is deleted and nothing is added.
                    DataManager.Instance.DeleteZoneCameraAssociation(_zoneIdsf);
                    if (_selectedCamera != -1)
                    {
                        DataManager.Instance.AddZoneCameraAssociation(_zoneIdsf, _selectedCamera);
                    }

                    Navigation.RemovePage(this);
                    Dispose();
                }
            });
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The model is sized only once, on the first allocation in which both dimensions are
            // positive.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
                _model.SetSize(width, height);
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Handlers are attached here and detached in OnDisappearing, so a page that appears
            // again has only one subscription per button.
            CloseButton.Clicked += CloseButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null)
            {
                CloseButton.Clicked -= CloseButton_Clicked;
            }

            if (AcceptButton != null)
            {
                AcceptButton.Clicked -= AcceptButton_Clicked;
            }

        }

        private void AcceptButton_Clicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        private void CloseButton_Clicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // The close command removes the page, which is the back's whole work (the base handling
            // would then pop the zones list too).
            _closeCommand.Execute(null);
            return true;
        }

        private void ScrollingGrid_ItemTapped(object sender, EventArgsGridItemClicked e)
        {
            var cameraVideoentryhoneModel = (SfDataVideoEntryphone)e.ViewModel.Model;
            // When the tapped tile has no camera model, as with the no-camera entry, the cast
            // yields null and the choice becomes -1.
            _selectedCamera = cameraVideoentryhoneModel?.Idsf ?? -1;
        }

        public override void Dispose()
        {
            VideoCameraScrollingGrid.TryDispose();
            _model?.NoSFIconList?.Clear();
            // The shared realm is released only after the grid and icon list that use its objects
            // have been disposed.
            _persistentRealm.TryDispose();
            _model = null;
        }
    }
}
