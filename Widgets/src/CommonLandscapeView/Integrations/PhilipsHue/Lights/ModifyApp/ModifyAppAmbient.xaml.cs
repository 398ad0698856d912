/*
 * Shows a page where the user picks an ambient from a grid and sends it, together with the Hue
 * application's numeric id and localized name, to the connected home gateway. Tapping a grid item
 * stores the selection and reveals an accept action. Accepting subscribes to the broker's
 * OnModifyAppInfo event and then sends the request. The response handler clears the busy state,
 * finishes configuration on success or shows an error popup, and unsubscribes. Two flags stop
 * repeated close or accept taps until the page appears again.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using ByMeLib;
using ByMeLib.Resx;
using ByMeLib.Helper;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Widgets.PopUps;
using Comm.IPConnector;
using Widgets.ScrollingGridWidget;
using Widgets.CustomButton;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel;
using ByMeLib.DataModel;
using ByMeLib.Database;
using Xamarin.Essentials;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.ModifyApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModifyAppAmbient : ByMeContentPage
    {
        #region Private Attributes
        ICommand _acceptCommand;
        ICommand _closeCommand;
        ModifyAppAmbientViewModel _viewModel;

        bool _isAcceptButtonClicked = false;
        bool _isCloseButtonClicked = false;
        #endregion

        #region Constructor
        public ModifyAppAmbient(string envId)
        {
            InitializeComponent();

            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            // InitCommands must run first, because the view model initializer copies _closeCommand
            // into LeftButtonTopBarTapped; in the reverse order it would receive null.
            InitCommands();
            InitViewModel(envId);
        }
        #endregion

        #region Overridden Methods
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout passes with a zero dimension are skipped, and the size is forwarded only
            // while the view model reports it as not yet set.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
                _viewModel.SetSize(width, height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Resetting both flags here lets the user accept or close again after returning from
            // the error popup.
            _isCloseButtonClicked = false;
            _isAcceptButtonClicked = false;
            // Handlers are attached here and detached in OnDisappearing, so each appearance adds
            // exactly one subscription per button.
            CloseButton.Clicked += BackButtonClicked;
            AcceptButton.Clicked += AcceptButtonClicked;

            // Restores the grid highlight for the previously chosen ambient when the page
            // reappears, for example after the error popup is popped.
            if (_viewModel.SelectedAmbient != null)
                ContentAmbients.SelectSfElement(_viewModel.SelectedAmbient.IdAmbient);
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
        void InitCommands()
        {
            _closeCommand = new Command(_ =>
            {
                // Only the first close runs; further taps are ignored until the next OnAppearing.
                if (_isCloseButtonClicked == false)
                {
                    _isCloseButtonClicked = true;
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });
            _acceptCommand = new Command(_ =>
            {
                if (_isAcceptButtonClicked == false)
                {
                    _viewModel.IsBusy = true;
                    _isAcceptButtonClicked = true;
                    // The subscription is made before ModifyApp sends the request, so the response
                    // cannot arrive unobserved.
                    IPConnectorBroker.Instance.OnModifyAppInfo += OnModifyAppAmbient;
                    ModifyApp();
                }
            });
        }

        void InitViewModel(string envId)
        {
            _viewModel = new ModifyAppAmbientViewModel(envId)
            {
                TopBarVisibilityMask = $"100{((UIMeasure.DeviceType != default(DeviceType)) ? "0" : "1")}1",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGLeftImage = "SS_home_close",
            };

			if (_viewModel.IsMts)
				_viewModel.TitleText = AppResources.ModifyAppAmbientTitle;
			else
				_viewModel.TopBarFormattedCenteredText = new System.Collections.Generic.List<(String, Color)>
																{ (AppResources.ModifyAppAmbientTitle, Color.White) };

            BindingContext = _viewModel;
        }

        void BackButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        void AcceptButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            // Deve ritornare sempulcemente TRUE per prevenire il back del dispositivo nella sottopagina
            return true;
        }

        void ScrollingGrid_ItemTapped(object sender, Widgets.IconWidgetsView.EventArgsGridItemClicked e)
        {
            // The as-cast yields null for any other model type, and ModifyApp then sends 0 as the
            // ambient id.
            _viewModel.SelectedAmbient = e.ViewModel.Model as AmbientDataModel;

            if (_viewModel.IsMts)
                AcceptButton.IsVisible = true;
            else
            {
                _viewModel.RightButtonTopBarTapped = _acceptCommand;
                _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            }
        }
        #endregion

        #region Event
        void OnModifyAppAmbient(object sender, EventArgs e)
        {
            _viewModel.IsBusy = false;

            // An Error value of 0 counts as success; any other value shows the popup.
            if((e as OnResponseArgs).Response.Error == 0)
                ByMeLibUtils.ConfigurationCompletedCmd(true);
            else
                ShowErrorPopUp();

            // Unsubscribing after every response makes the handler run once per accept.
            IPConnectorBroker.Instance.OnModifyAppInfo -= OnModifyAppAmbient;
        }
        #endregion

        #region Error PopUp
        void ShowErrorPopUp()
        {
            Command backCommand = new Command(() =>
            {
                // Pops the top page, which is the popup pushed below; this page then reappears and
                // its flags reset.
                Navigation.PopAsync();
            });

            ConfirmationPopUp popUp = new ConfirmationPopUp(backCommand, null)
            {
                AcceptButtonVisible = false,
                IsAutoClosingEnabled = false,
                IsCloseButtonVisible = UIMeasure.DeviceType.IsMts(),
                // It is necessary to make the background always blur and not cached in order to avoid the transition coming from the Philips library
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = AppResources.ErrorTitle,
                PopUpText = AppResources.PhilipsHueModifyAppError
            };

            // The push is marshalled to the main thread, so this method can be called from the
            // response handler whatever thread raises it.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(popUp);
            });
        }
        #endregion

        #region Api
        void ModifyApp()
        {
            // The realm is opened only to read the gateway uid of the first Hue light; with no
            // lights the uid is null.
            var realm = ByMeRealmProvider.GetRealm();
            var gateywayUid = Queries.GetLightsHue(realm).FirstOrDefault()?.GatewayUid;
            realm.TryDispose();

            var app = PhilipsHueDataStore.Instance.ApplicationHue;
            // A non-numeric ApplicationId leaves newAppId at 0.
            int.TryParse(app.ApplicationId, out int newAppId);
            var newAmbId = _viewModel.SelectedAmbient?.IdAmbient ?? 0;
            var nameKey = app.GetLocalizedName();
            var language = Languages.CurrentLanguage.TwoLetterISOLanguageName;

            var connector = gateywayUid.GetConnectedDomoticGw();
            // If no connected gateway is found, nothing is sent and the error popup is shown.
            if (connector == null)
            {
                // No response will come on this path, so the subscription made by the accept
                // command is undone here.
                IPConnectorBroker.Instance.OnModifyAppInfo -= OnModifyAppAmbient;
                _viewModel.IsBusy = false;
                ShowErrorPopUp();
                return;
            }
            connector.ModifyAppInfo(newAppId, newAmbId, nameKey, language, true);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Also removes the broker subscription, covering a page closed while a request is still
        /// pending.
        /// </summary>
        public override void Dispose()
        {
            _viewModel.TryDispose();
            ContentAmbients.TryDispose();
            IPConnectorBroker.Instance.OnModifyAppInfo -= OnModifyAppAmbient;
        }
        #endregion
    }
}
