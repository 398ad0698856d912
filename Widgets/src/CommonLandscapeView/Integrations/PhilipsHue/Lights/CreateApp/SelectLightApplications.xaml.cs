/*
 * Lets the user pick a Philips Hue application from a grid and, on confirm, asks the connected
 * domotic gateway to add the currently associated Hue light to that application. The accept
 * command subscribes to the broker's modify-app-content event and then sends the request. The
 * handler reads the response, reports completion on success or shows an error pop-up otherwise,
 * and unsubscribes. Closing removes and disposes the page. Click flags, reset each time the page
 * appears, stop repeated taps from running a command twice.
 */
using System;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Models.PhilipsHue;
using System.Linq;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.ParamsItem;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.CreateApp;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel;
using Widgets.IconWidgetsView;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.CreateApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLightApplications : ByMeContentPage
    {
        #region Fields
        private ICommand _acceptCommand;
        private ICommand _closeCommand;
        private SelectLightApplicationsViewModel _model;

        private bool _isAcceptButtonClicked;
        private bool _isCloseButtonClicked;
        #endregion

        #region Constructor

        public SelectLightApplications() : base() 
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Commands must exist before the view model is built, because the view model takes the
            // close command as its left top-bar action.
            InitCommands();
            InitViewModel();
        }
        #endregion

        #region Protected and Virtual Methods

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
            {
                // The size is passed to the view model once; later layout passes are ignored after
                // IsSizeSetted turns true.
                if (!_model.IsSizeSetted)
                {
                    _model.SetSize(width, height);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // These guard flags are reset only here, so after an attempt the buttons work again
            // only once the page reappears, for example after the error pop-up is popped.
            _isCloseButtonClicked = false;
            _isAcceptButtonClicked = false;

            // Handlers are attached on appearing and detached on disappearing, so repeated
            // appearances do not stack duplicate subscriptions.
            CloseButton.Clicked += BackButtonClicked;
            AcceptButton.Clicked += AcceptButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null)
                CloseButton.Clicked -= BackButtonClicked;

            if (AcceptButton != null)
                AcceptButton.Clicked -= AcceptButtonClicked;
        }
        #endregion

        #region Private Methods
        private void InitCommands()
        {

            _closeCommand = new Command(_ =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;

                    // The page is removed rather than popped; Dispose then also drops the broker
                    // subscription, so a late response does not reach this page.
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            _acceptCommand = new Command(_ =>
            {
                if (!_isAcceptButtonClicked)
                {
                    _model.IsBusy = true;
                    _isAcceptButtonClicked = true;
                    // The handler is subscribed before the request is sent, so a response raised
                    // during the send is not missed.
                    IPConnectorBroker.Instance.OnModifyAppContent += OnModifyAppContent;

                    ModifyAppContent();
                }

            });
        }

        private void InitViewModel()
        {
            // The fourth mask character is "0" when the device type differs from its default value
            // and "1" otherwise; the other characters are fixed.
            _model = new SelectLightApplicationsViewModel
            {
                TopBarVisibilityMask = "100" + (UIMeasure.DeviceType != default(DeviceType) ? "0" : "1") + "1",
                TitleText = AppResources.SelectAplicationsHueTitle,
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGLeftImage = "SS_home_close",
            };

            BindingContext = _model;
        }

        private void BackButtonClicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }
      
        private void AcceptButtonClicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            return true;
        }

        private void ScrollingGrid_ItemTapped(object sender, EventArgsGridItemClicked e)
        {
            _model.SelectedApplication = e.ViewModel.Model as ApplicationHue;
            // Accept is offered only after an item is tapped, either through the separate accept
            // button or by wiring the top bar's right button.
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

        private void OnModifyAppContent(object sender, EventArgs e)
        {     
            _model.IsBusy = false;

            // An error code of 0 is treated as success; any other value shows the error pop-up.
            if (((OnResponseArgs)e).Response.Error == 0)
            {
                ByMeLibUtils.ConfigurationCompletedCmd(true);
            }
            else
            {
                ShowErrorPopUp();
            }

            // Unsubscribing after each response means the handler runs once per accept; the next
            // accept subscribes again.
            IPConnectorBroker.Instance.OnModifyAppContent -= OnModifyAppContent;
        }

        private void ShowErrorPopUp()
        {
            // PopAsync removes the top page, which is the pop-up pushed below.
            var closeCommand = new Command(() => this.Navigation.PopAsync());
            var confirmationPopUp = new ConfirmationPopUp(closeCommand, null, false)
            {
                AcceptButtonVisible = false,
                IsAutoClosingEnabled = false,
                IsCloseButtonVisible = UIMeasure.DeviceType.IsMts(),
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = AppResources.ErrorTitle,
                PopUpText = AppResources.PhilipsHueModifyAppError
            };

            // The push is queued on the main thread, so navigation runs on the UI thread whichever
            // thread called this method.
            MainThread.BeginInvokeOnMainThread(async () => 
            {
                await Navigation.PushAsync(confirmationPopUp);
            });
        }

        private void ModifyAppContent()
        {
            var realm = ByMeRealmProvider.GetRealm();

            // With no stored Hue lights, FirstOrDefault yields null and the gateway UID stays
            // null.
            var gatewayUidThirdPartyLightData = Queries.GetLightsHue(realm).FirstOrDefault()?.GatewayUid;
            realm.TryDispose();

            // If ApplicationId is not a valid integer, TryParse leaves the id at 0 and the request
            // is still sent.
            int.TryParse(_model.SelectedApplication.ApplicationId, out int _applicationId);
            const string modifyType = "Add";
            const string lightType = "PhilipsHUE";

            var associationsLightHue = PhilipsHueDataStore.Instance.AssociationsLightHue;
            var deviceData = new DeviceData(associationsLightHue.BridgeId, System.Convert.ToInt32(associationsLightHue.LightId));

            var connectedDomoticGw = gatewayUidThirdPartyLightData.GetConnectedDomoticGw();

            // If no connected gateway is found nothing is sent, and the error pop-up is shown.
            if (connectedDomoticGw == null)
            {
                // No response will come, so the busy state and the subscription made by the accept
                // command are cleared here instead of in the handler.
                _model.IsBusy = false;
                IPConnectorBroker.Instance.OnModifyAppContent -= OnModifyAppContent;
                ShowErrorPopUp();
                return;
            }

            connectedDomoticGw?.ModifyAppContent(_applicationId, modifyType, lightType, deviceData, true);
        }

        public override void Dispose()
        {
            // Releases the grid content and the view model, then drops the broker subscription in
            // case a request is still pending.
            ContentApplications.TryDispose();
            _model.TryDispose();
            IPConnectorBroker.Instance.OnModifyAppContent -= OnModifyAppContent;
        }
        #endregion
    }
}
