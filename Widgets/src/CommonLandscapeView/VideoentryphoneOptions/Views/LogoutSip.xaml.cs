/*
 * Shows a page that asks the user to confirm removing this device's SIP association, then reports
 * whether the removal worked. Confirming sends the device's identity with the gateway's
 * SIP-removal command and keeps the message id it returns. The broker's action-response and expiry
 * events, subscribed in the constructor, then switch the page to a success or failure state.
 * Closing the page removes it from navigation and unsubscribes both handlers.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Comm.SIP.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Realms;
using Widgets.TopBar;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Models;
using static ByMeLib.ExtensionsAndUtils.ObjectExtensions;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogoutSip : ByMeContentPage
    {
        private EditAssociatedDeviceModel _model;
        /// <summary>
        /// Stays empty until confirm sends a command, so no broker response can match before then.
        /// </summary>
        private string _messageId = string.Empty;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
        };

        public LogoutSip()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // Commands must be created before the view model, because the model's initializer
            // copies the current command references into its top-bar button actions.
            InizializeCommands();
            InizializeVM();
            BindingContext = _model;

            // Both handlers stay attached until Dispose runs, which the close command triggers.
            IPConnectorBroker.Instance.OnDoAction += OnDoActionResponse;
            IPConnectorBroker.Instance.OnExpire += OnExpire;
        }

        private void SetSuccess()
        {
            _model.TopBarVisibilityMask = "10010";
            _model.TopBarSVGLeftImage = "SS_home_close";
            _model.LeftButtonTopBarTapped = _closeCommand;
            TopBar.Title = AppResources.SipRemovedTitle;
            // The label update goes through the main thread because this method can be called
            // straight from the broker's response handler.
            MainThread.BeginInvokeOnMainThread(() => TextLabel.Text = AppResources.SipRemovedText);
        }

        private void SetFailed()
        {
            _model.TopBarVisibilityMask = "10010";
            _model.TopBarSVGLeftImage = "SS_home_close";
            _model.LeftButtonTopBarTapped = _closeCommand;
            TopBar.Title = AppResources.ImpossibleTogoOnTitle;
            TextLabel.Text = AppResources.SipRemovedError;
        }

        private void InizializeVM()
        {
            _model = new EditAssociatedDeviceModel()
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,

                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
        }

        private void OnDoActionResponse(object sender, EventArgs e)
        {
            IPConnectorResponse response = (e as OnResponseArgs)?.Response;
            // Only the response to this page's own command is handled; any nonzero error code
            // counts as failure.
            if (response != null && response.Msgid == _messageId)
            {
                if (response.Error != 0)
                {
                    SetFailed();
                    return;
                }
                SetSuccess();
            }
        }

        private void OnExpire(object sender, EventArgs e)
        {
            // Success needs an expire request whose source equals the gateway uid in the first SIP
            // config. A matching request from another gateway changes nothing, and any other event
            // arguments show failure.
            ExpireGatewayRequest request = (e as OnGatewayRequestArgs)?.Request as ExpireGatewayRequest;
            if (request != null)
            {
                string source = request.Source;
                Realm realm = ByMeRealmProvider.GetRealm();
                string gateway = Queries.GetSipConfig(realm).FirstOrDefault()?.GatewayUid;
                // The realm is disposed right after the gateway uid is read, so only the string is
                // used afterwards.
                realm.TryDispose();
                if (source == gateway)
                {
                    MainThread.BeginInvokeOnMainThread(SetSuccess);
                }
            }
            else
            {
                MainThread.BeginInvokeOnMainThread(SetFailed);
            }
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                Navigation.RemovePage(this);
                Dispose();
            });

            _acceptCommand = new Command(() =>
            {
                // Without a SIP address, confirming does nothing and the page keeps its initial
                // state.
                if (VG2FHelper.HasSipAddress)
                {
                    // With camel-case names and nulls dropped, the payload has a "duid" and a
                    // "name" field. The name falls back to an empty string when no device name is
                    // stored.
                    string json= JsonConvert.SerializeObject(new SipUser(){Duid =  Info.DeviceSerial, Name = Preferences.Get("DEVICE_NAME", string.Empty)}, JsonSettings);
                    Realm realm = ByMeRealmProvider.GetRealm();
                    SystemFunctionData function = Queries.GetSipConfig(realm).FirstOrDefault();
                    ActionCommand command = function?.Commands.FirstOrDefault(cmd => cmd.Sfetype == "SFE_Cmd_SipAssociationRemove");
                    // A null command or gateway uid is passed through as it is when the config has
                    // no entry or no matching removal command.
                    _messageId = ConnectionSetupService.Instance.SendCommand(json, command, function?.GatewayUid, null, true);
                    realm.TryDispose();
                }
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The size is applied only once, on the first allocation with a positive width and
            // height.
            if (Width > 0 && Height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(Width, Height);
            }
        }

        public override void Dispose()
        {
            IPConnectorBroker.Instance.OnDoAction -= OnDoActionResponse;
            IPConnectorBroker.Instance.OnExpire -= OnExpire;
        }
    }
}
