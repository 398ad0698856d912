using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.SIP.Utils;
using Newtonsoft.Json;
using Realms;
using Widgets.Common;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Constants = ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginSip : ByMeContentPage
    {
        private static readonly JsonSerializerSettings
            JsonSettings = new JsonSerializerSettings
                           {
                               ContractResolver        = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                               NullValueHandling       = NullValueHandling.Ignore
                           };

        private EditAssociatedDeviceModel _model;
        private bool _isLoginSucceded;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        private string _messageId = "";

        private IDisposable _triggerAutoClosingDisposable;


        public LoginSip()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this,
                                               false);
            // Commands must exist before the model is built, because the model captures
            // _closeCommand and _acceptCommand by value when it is created; swapping these two
            // calls would bind null commands to the top bar.
            InizializeCommands();
            InizializeVM();
            BindingContext                 = _model;
            deviceNameEntry.TextChanged    += EntryDeviceName_TextChanged;
            deviceNameEntry.OnNextItemAction += EntryDeviceName_Completed;

            IPConnectorBroker.Instance.OnDoAction += OnDoActionResponse;
            IPConnectorBroker.Instance.OnExpire   += OnExpire;
        }

        private void OnExpire(object sender, EventArgs e)
        {
            // Any event that is not an expire request for a gateway is treated as a failure,
            // whatever its source.
            if (e is OnGatewayRequestArgs expireArgs &&
               expireArgs.Request is ExpireGatewayRequest request)
            {
                var source = request.Source;

                var realm = ByMeRealmProvider.GetRealm();
                var gatewayID = Queries.GetSipConfig(realm).FirstOrDefault()?.GatewayUid;
                realm.TryDispose();
                
                // Only an expire raised by the gateway stored in the SIP configuration counts as
                // success. Expires from other sources are ignored.
                if (source == gatewayID)
                    MainThread.BeginInvokeOnMainThread(SetSuccess);
            }
            else
                MainThread.BeginInvokeOnMainThread(SetCancel);
        }

        private void OnDoActionResponse(object sender, EventArgs e)
        {
            // Responses are matched on the message id returned by SendCommand. Until a command is
            // sent, _messageId is empty, so responses to other requests are not taken as this
            // registration's result.
            if (e is OnResponseArgs responseArgs &&
               responseArgs.Response is IPConnectorResponse response &&
               response.Msgid == _messageId)
            {
                // Any non-zero error code counts as a failed registration.
                if (response.Error != 0)
                    MainThread.BeginInvokeOnMainThread(SetCancel);
                else
                    MainThread.BeginInvokeOnMainThread(SetSuccess);
            }
        }

        private void SetSuccess()
        {
            _isLoginSucceded = true;
            _model.TopBarVisibilityMask  = "10010";
            _model.TopBarSVGLeftImage    = "SS_home_close";
            _model.LeftButtonTopBarTapped = _closeCommand;
            TopBar.Title                 = AppResources.RegisteredDevice;

            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span { Text = $"{AppResources.DeviceRegistered1} ", TextColor = UIHelper.TextColor });
            formattedString.Spans.Add(new Span { Text = $"{deviceNameEntry.Text} ", TextColor = UIHelper.Yellow });
            // A missing resource string would otherwise put a null into the span.
            formattedString.Spans.Add(new Span { Text = AppResources.DeviceRegistered2 ?? "", TextColor = UIHelper.TextColor });

            // The label is set through the main thread again, although SetSuccess is itself
            // already dispatched there.
            MainThread.BeginInvokeOnMainThread(() => TextLabel.FormattedText = formattedString);
            TriggerAutoClosingTimer();
        }

        private void InizializeVM()
        {
            _model = new EditAssociatedDeviceModel
                     {
                         TopBarVisibilityMask    = "10010",
                         TopBarSVGLeftImage      = "SS_home_back",
                         LeftButtonTopBarTapped  = _closeCommand,
                         TopBarSVGRightImage     = "SS_home_confirm",
                         RightButtonTopBarTapped = _acceptCommand
                     };
        }

        private void SetCancel()
        {
            _model.TopBarVisibilityMask  = "10010";
            _model.TopBarSVGLeftImage    = "SS_home_close";
            _model.LeftButtonTopBarTapped = _closeCommand;
            TopBar.Title                 = AppResources.ImpossibleTogoOnTitle;
            TextLabel.Text               = AppResources.ImpossibleToGoOnDescription;
            TriggerAutoClosingTimer();
        }

        private void TriggerAutoClosingTimer()
        {
            // Success and cancel can both arrive, for example a response followed by an expire.
            // This guard keeps a single timer so the close command is scheduled only once.
            if (_triggerAutoClosingDisposable == null)
            {
                void TriggerAutoClosingAction()
                {
                    MainThread.BeginInvokeOnMainThread(() => _closeCommand.Execute(null));
                }
                var observable = Observable.Interval(TimeSpan.FromSeconds(5));
                // Interval fires every five seconds, not once, but the first tick runs
                // _closeCommand, which calls Dispose and ends the subscription, so the page
                // normally closes about five seconds after the result is shown.
                _triggerAutoClosingDisposable = observable.Subscribe(x => Task.Run(TriggerAutoClosingAction));
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            deviceNameEntry.Unfocus();
            if (Constants.UIMeasure.DeviceType.IsMts())
                DependencyService.Get<IKeyboardHelper>().HideKeyboard();
        }

        protected override bool OnBackButtonPressed()
        {
            // Hardware back follows the same path as the close button, so that Dispose runs.
            // Returning true stops the default pop.
            _closeCommand.Execute(null);
            return true;
        }

        private void InizializeCommands()
        {

            _closeCommand = new Command(() =>
                                            {
                                                // After a successful registration the whole
                                                // navigation stack is dropped and the home screen is
                                                // shown. Otherwise only this page is popped.
                                                if (_isLoginSucceded)
                                                {
                                                    NavigationManager.PopToRootAsync();
                                                    NavigationManager.Instance.GoHome();
                                                }
                                                else
                                                    Navigation.PopAsync();
                                                // Unsubscribes from the broker's static events.
                                                // Without this the broker would keep the page alive
                                                // and keep calling its handlers.
                                                Dispose();
                                            });
            _acceptCommand = new Command(() =>
                                             {
                                                 deviceNameEntry.SetUnfocus();
                                                 // The entry is hidden as soon as confirm is tapped,
                                                 // even when the name is empty and nothing is sent.
                                                 deviceNameEntry.IsVisible = false;
                                                 if (!string.IsNullOrEmpty(deviceNameEntry.Text))
                                                 {
                                                     var json     = JsonConvert.SerializeObject(new SipUser
                                                                                                    {
                                                                                                        Duid = Info.DeviceSerial,
                                                                                                        Name = deviceNameEntry.Text
                                                                                                    },
                                                                                                JsonSettings);
                                                     var realm    = ByMeRealmProvider.GetRealm();
                                                     // With no SIP configuration stored, no command is
                                                     // sent and the page waits with no outcome.
                                                     var settings = Queries.GetSipConfig(realm).FirstOrDefault();
                                                     if (settings != null)
                                                     {
                                                         // commandSip may be null if the configuration has no
                                                         // association-add command; it is passed on
                                                         // unchecked.
                                                         var commandSip = settings.Commands.FirstOrDefault(cmd => cmd.Sfetype == "SFE_Cmd_SipAssociationAdd");
                                                         _messageId = ConnectionSetupService.Instance.SendCommand(json,
                                                                                                                  commandSip,
                                                                                                                  settings.GatewayUid);
                                                     }
                                                     realm.TryDispose();
                                                 }
                                             });
        }

        private void EntryDeviceName_Completed(object sender, EventArgs e)
        {
            deviceNameEntry.SetUnfocus();
        }

        private void EntryDeviceName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                // The separate accept button is shown only on Mts devices.
                AcceptButton.IsVisible       = Constants.UIMeasure.DeviceType.IsMts();
                // The top bar mask differs only in its last position, and it is switched with
                // whether the entry has text, so confirm in the top bar follows the entry state.
                _model.TopBarVisibilityMask = "10011";
            }
            else
            {
                AcceptButton.IsVisible = false;
                _model.TopBarVisibilityMask = "10010";
            }
        }

        protected override void OnSizeAllocated(double width,
                                                double height)
        {
            base.OnSizeAllocated(width,
                                 height);

            // Layout can run with zero or negative sizes before the page is measured, so sizing
            // waits for real dimensions.
            if (width > 0 &&
                height > 0)
            {
                _model.SetSize(width,
                               height);
                deviceNameEntry.Placeholder      = AppResources.NameString;
                deviceNameEntry.BottomPlaceholder = true;
                deviceNameEntry.WidthRequest      = _model.EntryCellWidth;
                if (Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.mobile)
                {
                    // Phones get a larger text row (0.33 instead of 0.23) and horizontal margins
                    // on the label.
                    row2.Height   = new GridLength(0.33,GridUnitType.Star);
                    TextLabel.Margin = new Thickness(_model.Margin,0);
                }
            }
        }

        public override void Dispose()
        {
            _triggerAutoClosingDisposable.TryDispose();
            // Clearing the field lets a later result start a new timer.
            _triggerAutoClosingDisposable = null;

            if (deviceNameEntry != null)
            {
                deviceNameEntry.TextChanged       -= EntryDeviceName_TextChanged;
                deviceNameEntry.OnNextItemAction -= EntryDeviceName_Completed;
            }

            IPConnectorBroker.Instance.OnDoAction -= OnDoActionResponse;
            IPConnectorBroker.Instance.OnExpire   -= OnExpire;
        }
    }
}
