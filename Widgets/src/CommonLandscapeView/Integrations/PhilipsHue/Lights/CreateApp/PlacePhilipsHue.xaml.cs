/*
 * Lets the user pick an ambient for a Philips Hue light, then asks the connected gateway to create
 * an app for it. The constructor builds the close and accept commands before the view model,
 * because the view model's top bar takes the close command. OnAppearing and OnDisappearing attach
 * and detach the button handlers. Tapping a grid item stores the ambient and reveals the accept
 * action, and accepting subscribes to the broker's OnCreateApp event and sends the request. The
 * response either completes configuration or shows an error popup, which a five-second timer
 * removes if the user has not closed it.
 */
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Models.PhilipsHue;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.ParamsItem;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Widgets.CustomButton;
using Widgets.IconWidgetsView;
using Widgets.PopUps;
using Widgets.ScrollingGridWidget;
using Widgets.TopBar;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.CreateApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlacePhilipsHue : ByMeContentPage
    {
        #region Fields

        private ICommand _acceptCommand;
        private ICommand _closeCommand;
        private readonly string _appName;
        private PlacePhilipsHueViewModel _model;

        /// <summary>
        /// These flags let each command act only once; OnAppearing resets the close and accept
        /// flags, so returning to the page enables them again.
        /// </summary>
        private bool _isAcceptButtonClicked;
        private bool _isCloseButtonClicked;
        /// <summary>
        /// Shared by the popup's close command and the auto-close timer, so whichever runs first
        /// stops the other from removing the popup a second time.
        /// </summary>
        private bool _isPopupCloseButtonClicked;

        /// <summary>
        /// Holds the pending five-second timer subscription; AutoClosePopup disposes any earlier
        /// one before starting a new one.
        /// </summary>
        private IDisposable _triggerAutoClosingDisposable;

        #endregion

        #region Constructors

        public PlacePhilipsHue(string appName)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _appName = appName;

            // The commands must exist before InitViewModel runs, since it hands _closeCommand to
            // the top bar.
            InitCommands();
            InitViewModel();
        }

        #endregion

        #region Overrides

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The size reaches the view model once: zero sizes from early layout passes are
            // skipped, and IsSizeSetted keeps later allocations from setting it again.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _isCloseButtonClicked = false;
            _isAcceptButtonClicked = false;

            // These subscriptions are paired with removal in OnDisappearing, so repeated
            // appearances do not stack handlers.
            CloseButton.Clicked += BackButtonClicked;
            AcceptButton.Clicked += AcceptButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null)
            {
                CloseButton.Clicked -= BackButtonClicked;
            }

            if (AcceptButton != null)
            {
                AcceptButton.Clicked -= AcceptButtonClicked;
            }
        }

        #endregion

        #region Private Methods

        private void InitCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    // Dispose releases the grid and the view model and unsubscribes from
                    // OnCreateApp before the page leaves the navigation stack.
                    Dispose();

                    Navigation.RemovePage(this);
                }
            });

            _acceptCommand = new Command(() =>
            {
                if (!_isAcceptButtonClicked)
                {
                    _isAcceptButtonClicked = true;
                    // The busy indicator stays up until OnCreateApp runs, or until CreateApp finds
                    // no connected gateway.
                    _model.IsBusy = true;

                    // The subscription is made before CreateApp sends the request so the response
                    // cannot be missed; OnCreateApp removes itself after handling it.
                    IPConnectorBroker.Instance.OnCreateApp += OnCreateApp;

                    CreateApp();
                }
            });
        }

        private void InitViewModel()
        {
            _model = new PlacePhilipsHueViewModel
            {
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGLeftImage = "SS_home_close",
            };

            // On Mts the title goes into TitleText and accepting uses a separate button; otherwise
            // the top bar shows the title in white and gets a confirm icon on the right.
            if (_model.IsMts)
            {
                _model.TitleText = AppResources.PlacePhilipsHueTitle;
            }
            else
            {
                _model.TopBarFormattedCenteredText = new List<(string, Color)> { (AppResources.PlacePhilipsHueTitle, Color.White) };
            }

            BindingContext = _model;
        }

        private void BackButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        private void AcceptButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);

            // Returning true stops the default back navigation, and the close command removes the
            // page instead.
            return true;
        }

        private void ScrollingGrid_ItemTapped(object sender, EventArgsGridItemClicked e)
        {
            // The tapped item's model is cast to AmbientDataModel; any other model type would
            // throw here.
            _model.SelectedAmbient = (AmbientDataModel)e.ViewModel.Model;

            if (_model.IsMts)
            {
                AcceptButton.IsVisible = true;
            }
            else
            {
                _model.RightButtonTopBarTapped = _acceptCommand;
                _model.TopBarSVGRightImage = "SS_home_confirm";
            }
        }

        private void OnCreateApp(object sender, EventArgs e)
        {
            _model.IsBusy = false;

            // The event args are cast to OnResponseArgs; error 0 completes the configuration and
            // any other code shows the error popup.
            if (((OnResponseArgs)e).Response.Error == 0)
            {
                ByMeLibUtils.ConfigurationCompletedCmd(true);
            }
            else
            {
                ShowErrorPopUp();
            }

            IPConnectorBroker.Instance.OnCreateApp -= OnCreateApp;
        }

        private void ShowErrorPopUp()
        {
            var closeCommand = new Command(() =>
            {
                // Marks the popup as closed so the auto-close timer does not try to remove it
                // after PopAsync.
                _isPopupCloseButtonClicked = true;

                Navigation.PopAsync();
            });

            var closeConfirmationPopup = new ConfirmationPopUp(closeCommand, null, false)
            {
                AcceptButtonVisible = false,
                IsAutoClosingEnabled = false,
                IsCloseButtonVisible = true,
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = AppResources.ErrorTitle,
                PopUpText = AppResources.PhilipsHueCreateAppError
            };

            // The push is posted to the main thread, so ShowErrorPopUp can be called from any
            // thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(closeConfirmationPopup).ConfigureAwait(true);
            });

            AutoClosePopup();
        }

        private void AutoClosePopup()
        {
            _triggerAutoClosingDisposable.TryDispose();

            _isPopupCloseButtonClicked = false;

            var triggerAutoClosingAction = new Action(() =>
            {
                CloseConfirmationPopup();

                _triggerAutoClosingDisposable.TryDispose();
            });

            // Observable.Timer emits once after five seconds; the action then runs on a Task and
            // closes the popup unless the user already did.
            IObservable<long> triggerAutoClosingObservable = Observable.Timer(TimeSpan.FromSeconds(5));

            _triggerAutoClosingDisposable = triggerAutoClosingObservable.Subscribe(
                _ =>
                {
                    Task.Run(triggerAutoClosingAction);
                });
        }

        private void CloseConfirmationPopup()
        {
            if (!_isPopupCloseButtonClicked)
            {
                _isPopupCloseButtonClicked = true;

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The popup is found by type on the app's main navigation stack; the first
                    // ConfirmationPopUp is removed, or nothing happens if none is there.
                    var confimrPopup = Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                    if (confimrPopup != null)
                        Application.Current.MainPage.Navigation.RemovePage(confimrPopup);
                });
            }
        }

        private void CreateApp()
        {
            // The realm is opened only to read the gateway uid and is disposed right after.
            Realm realm = ByMeRealmProvider.GetRealm(isFirstInstanceMts: false, $"{nameof(CreateApp)}");

            var systemFunctionDataForGatewayUid = Queries.GetLightsHue(realm).FirstOrDefault();

            string gwUid = systemFunctionDataForGatewayUid?.GatewayUid;

            realm.TryDispose();

            // With no ambient selected, id 0 is sent.
            int idAmbient = _model.SelectedAmbient?.IdAmbient ?? 0;

            LightHue lightData = PhilipsHueDataStore.Instance.AssociationsLightHue;

            // The first compatible app type becomes the device parameter; an empty list would
            // throw here.
            string DevicePar = lightData.CompatibleAppTypes[0];

            // When no connected gateway matches gwUid nothing is sent, and the error popup is
            // shown.
            var connectedDomoticGw = ByMeLibUtils.GetConnectedDomoticGw(gwUid);
            if (connectedDomoticGw == null)
            {
                _model.IsBusy = false;
                IPConnectorBroker.Instance.OnCreateApp -= OnCreateApp;
                ShowErrorPopUp();
                return;
            }

            // The light id is converted to int and sent in DeviceData together with the bridge id.
            connectedDomoticGw.CreateApp(_appName, DevicePar , idAmbient, "PhilipsHUE", new DeviceData(lightData.BridgeId, Convert.ToInt32(lightData.LightId)), true);
        }

        public override void Dispose()
        {
            // Also called by the close command just before the page is removed.
            ContentAmbients.TryDispose();
            _model.TryDispose();
            IPConnectorBroker.Instance.OnCreateApp -= OnCreateApp;
        }

        #endregion
    }
}
