/*
 * Shows a detail page for one dynamic dimmer light, looked up in the Realm database by uid, with a
 * white-temperature and intensity slider control and an on/off icon. The constructor builds the
 * bound model with close and accept commands, then the title and the on/off icon. OnAppearing
 * subscribes to Realm changes for that light, which refresh the icon and sliders. It also
 * subscribes to slider changes, which are sent as commands through a connected hub gateway after a
 * one-second pause. OnDisappearing drops both subscriptions, and closing or accepting removes the
 * page and disposes the Realm opened in the constructor.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Connections;
using ByMeLib.Resx;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.IPConnector.RequestArgs;
using Comm.Log;
using Comm.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using Widgets.Common;
using Widgets.ColorSliderPicker;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.TopBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Realms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicDimmerPortrait : ByMeContentPage
    {
        /// <summary>
        /// CloseButtonEvent is raised by the close command only when the page was opened for a
        /// scenario; AcceptButtonEvent is raised each time the accept command body runs.
        /// </summary>
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// Seconds the slider must stay still before its last values are sent; used by the Throttle
        /// in SubscribeForChanges.
        /// </summary>
        private const int TimeOutBeforeDoAction = 1;

        private readonly string _uid;
        private readonly bool _isScenario;
        private readonly bool _isPhilipsHue;
        private IconWidgetView _onOffCommandIcon;
        private DynamicDimmerModel _model;
        /// <summary>
        /// Kept open for the page's lifetime to back the notification subscription, and released
        /// only in Dispose; GetDynamicDimmerSf opens its own short-lived Realm instead.
        /// </summary>
        private readonly Realm _realmInstance;

        private IconWidgetViewModel _onOffCommandIconViewModel;

        private IDisposable _dimmerSubscription;
        private IDisposable _sendPickerValuesSubscription;

        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// One-shot guards, cleared the first time the matching command body runs, so repeated taps
        /// or several handlers reaching the same command remove and dispose the page only once.
        /// </summary>
        private bool _isAcceptActionEnabled;
        private bool _isCloseActionEnabled;

        /// <summary>
        /// Last white temperature and intensity received from Realm or sent; SendValues compares
        /// against them so that, for non-Hue lights, only changed values are sent.
        /// </summary>
        private int _previousWhiteTemperatureValue;
        private int _previousIntensityValue;

        public DynamicDimmerPortrait(string uid, bool isScenario, bool isPhilipsHue)
        {
            _isAcceptActionEnabled = true;
            _isCloseActionEnabled = true;

            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // These are assigned before the calls below because those calls read _uid through
            // GetDynamicDimmerSf; InitializeViewModel must run before PopulateTitle, which writes
            // to _model.
            _uid = uid;
            _isScenario = isScenario;
            _isPhilipsHue = isPhilipsHue;

            _realmInstance = ByMeRealmProvider.GetRealm();

            InitializeViewModel();
            PopulateTitle();
            AddCommand();
            SetSizeItem();

            LineDimension.Color = ByMeLib.Constants.Colors.GetMainColor();
            
            CloseButton.Clicked += OnCloseButton;
        }
        /// <summary>
        /// Runs the close command, then detaches itself. CloseButton_Clicked, attached in
        /// OnAppearing, runs the same command, and whichever handler runs second finds the guard
        /// cleared and does nothing.
        /// </summary>
        private void OnCloseButton(object s, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);

            if (CloseButton != null)
            {
                CloseButton.Clicked -= OnCloseButton;
            }
        }

        /// <summary>
        /// On mobile, PageDimension gets layout bounds (0, 0, 1, 1) in its AbsoluteLayout; other
        /// device types keep their existing bounds.
        /// </summary>
        private void SetSizeItem()
        {
            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                AbsoluteLayout.SetLayoutBounds(PageDimension, new Rectangle(0, 0, 1, 1));
            }
        }

        private void InitializeViewModel()
        {
            _closeCommand = new Command( _ =>
            {
                if (_isCloseActionEnabled)
                {
                    _isCloseActionEnabled = false;

                    if (_isScenario)
                    {
                        CloseButtonEvent?.Invoke(this, null);
                    }

                    // The page is removed from the navigation stack directly rather than popped,
                    // and then its Realm is disposed.
                    this.Navigation.RemovePage(this);
                    Dispose();
                }
            });
            
            _acceptCommand = new Command(_ =>
            {
                if (_isAcceptActionEnabled)
                {
                    _isAcceptActionEnabled = false;

                    AcceptButtonEvent?.Invoke(this, null);

                    this.Navigation.RemovePage(this);
                    Dispose();
                }
            });

            // TopBarVisibilityMask joins a four-character prefix chosen by device type with one
            // character for scenario mode. For example, a tablet in a scenario gives "10001", and
            // mobile outside a scenario gives "10010". The left and right top bar buttons run the
            // close and accept commands.
            _model = new DynamicDimmerModel
            {
                TopBarVisibilityMask = (UIMeasure.DeviceType != DeviceType.mobile ? "1000" : "1001") + (_isScenario ? "1": "0"),
                TopBarSVGLeftImage = "SS_home_close",
                TopBarSVGRightImage = "SS_home_confirm",
                LeftButtonTopBarTapped = _closeCommand,
                RightButtonTopBarTapped = _acceptCommand,
            };

            BindingContext = _model;
        }

        private void PopulateTitle()
        {
            var sf = GetDynamicDimmerSf();
            // Uses the light's localized name, or the default title when the light or its name is
            // missing. The page label is hidden, and the same text goes to the bound model.
            TitlePage.Text = sf?.TryGetLocalizedName() ?? AppResources.LightDetailsDefaultTitle;
            TitlePage.IsVisible = false;

            _model.Title = sf?.TryGetLocalizedName() ?? AppResources.LightDetailsDefaultTitle;
        }

        private void AddCommand()
        {
            // The icon view model is built from the current light data and flagged as an on/off
            // command; tapping the icon calls OnOffCommandIconTapped.
            _onOffCommandIconViewModel = IconWidgetConverter.FromISystemFunction(GetDynamicDimmerSf());
            _onOffCommandIconViewModel.IsOnOffCommand = true;
            _onOffCommandIcon = new IconWidgetView
                              {
                                  ViewModel = _onOffCommandIconViewModel,
                                  VerticalOptions = LayoutOptions.FillAndExpand,
                                  HorizontalOptions = LayoutOptions.FillAndExpand,
                              };
            _onOffCommandIcon.TapCmd = new Command(_ => OnOffCommandIconTapped());

            centerCommand.Children.Add(_onOffCommandIcon);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscriptions exist only while the page is shown. They are created here and disposed
            // in OnDisappearing, so a page that appears again subscribes again.
            SubscribeForChanges();


            CloseButton.Clicked += CloseButton_Clicked;
            // The accept button handler is attached only for scenarios where _model.IsMts is true;
            // OnDisappearing checks the same condition before detaching it.
            if ( _isScenario && _model.IsMts)
                AcceptButton.Clicked += AcceptButton_Clicked;

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnSubscribeForChanges();

            CloseButton.Clicked -= CloseButton_Clicked;
            if (_isScenario && _model.IsMts)
                AcceptButton.Clicked -= AcceptButton_Clicked;
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand?.Execute(null);
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);

            // Returning true marks the back press as handled, so the platform does not pop the
            // page; the close command removes it instead.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout can report non-positive sizes (Xamarin.Forms uses -1 before the first
            // layout), and these are not forwarded to the model.
            if (width > 0 && height > 0)
            {
                _model.SetSize(Width, Height);
            }
        }

        private void SubscribeForChanges()
        {
            _dimmerSubscription = _realmInstance.GetDynamicDimmerLightByUid(_uid).SubscribeForNotifications(Callback);
            // Throttle passes on a ValueChanging event only after a full second with no further
            // event. Dragging a slider therefore sends just the final values, and the send runs on
            // a timer thread rather than the UI thread.
            _sendPickerValuesSubscription = Observable.FromEventPattern<EventArgsPickerDynamicDimmerHue>(
                    h => SliderDynamicDimmerHue.ValueChanging += h,
                    h => SliderDynamicDimmerHue.ValueChanging -= h)
                .Throttle(TimeSpan.FromSeconds(TimeOutBeforeDoAction))
                .Subscribe(a =>
                {
                    var args = a.EventArgs;
                    SendValues(args);
                });
        }

        private void UnSubscribeForChanges()
        {
            _dimmerSubscription.TryDispose();
            _sendPickerValuesSubscription.TryDispose();
        }

        private void Callback(IRealmCollection<ByMeLib.DataModel.SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // On a Realm error the message is logged, and the sliders and icon keep their current
            // state.
            if (error != null)
            {
                LogBroker.Instance.TraceError(error.Message, true);
                return;
            }

            // Reads a fresh copy of the light instead of using sender. The on/off icon is
            // refreshed on every notification, but the sliders change only when both the
            // brightness and the mixing-white states exist.
            var sf = GetDynamicDimmerSf();

            // get intensity value
            var intensity = sf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_Brightness")?.Value;

            // get white intensity value
            var mixingWhite = sf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_MixingWhiteValue")?.Value;

            UpdateOnOffState(sf);

            if (intensity != null && mixingWhite != null)
            {
                UpdatePickersState(intensity, mixingWhite);
            }
        }

        private void UpdatePickersState(string intensity, string mixingWhite)
        {
            LogBroker.Instance.TraceDebug($"Received values are {intensity} and {mixingWhite}");

            // An unparsable white value becomes 0 for both the slider and the stored previous
            // value.
            var whiteTemperature = int.TryParse(mixingWhite, out var whiteTemperatureValue) ? whiteTemperatureValue : 0;

            SliderDynamicDimmerHue.WhiteTemperature.SetValue(whiteTemperature);
            _previousWhiteTemperatureValue = whiteTemperature;

            // an intensity of 0 or less is stored as 1, the minimum value that keeps the dimmer on
            if (int.TryParse(intensity, out var intensityValue))
            {
                // For example, a received "0" shows 0 on the slider but stores 1. That matches the
                // clamp in SendValues, so a later change to white alone does not resend an
                // intensity of 1.
                SliderDynamicDimmerHue.Intensity.SetValue(intensityValue);
                _previousIntensityValue = (intensityValue <= 0) ? 1 : intensityValue;
            }
            else
            {
                // An unparsable intensity leaves the slider and the stored previous intensity
                // unchanged.
                LogBroker.Instance.TraceDebug($"Intensity = {intensity} is not a valid value");
            }


            // The slider colors are redrawn on the main thread.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                SliderDynamicDimmerHue.UpdateSlideColors();
            });
        }

        private void UpdateOnOffState(ByMeLib.DataModel.SystemFunctionData sf)
        {
            _onOffCommandIcon.ViewModel.Update(sf);
        }

        private void OnOffCommandIconTapped()
        {
            var sf = GetDynamicDimmerSf();

            // The result of ForceIconUpdateBeforeChangeStatus is what gets sent with the command.
            // It is computed even when the light has no SFE_Cmd_OnOff command, in which case
            // nothing is sent.
            var updatedIcon = Utils.ForceIconUpdateBeforeChangeStatus(_onOffCommandIconViewModel);

            var command = sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
            if (command != null)
            {
                ConnectionSetupService.Instance.SendCommand(updatedIcon, command, sf.GatewayUid, null, true);
            }
        }

        private void SendValues(EventArgsPickerDynamicDimmerHue args)
        {
            // Picker values are truncated to int before any offset or clamping.
            var whiteTemperature = (int)args.WhiteTemperaturePicker.Value;
            var intensity = (int)args.IntensityPicker.Value;

            var sf = GetDynamicDimmerSf();

            var whiteTemperatureCommand =  sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_MixingWhiteValue".Equals(c.Sfetype));
            var intensityCommand = sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_Brightness".Equals(c.Sfetype));

            // The white value sent is the slider value minus 260. For example, slider values 300
            // and 0 are sent as "40%" and "1%".
            var finalWhiteTemperature = whiteTemperature - 260;
            // we need to pass a minimum value of 1 otherwise the dimmer will be intepreted as off 
            var finalIntensity = (intensity <= 0) ? 1 : intensity;
            
            string stringWhiteTemperature = $"{finalWhiteTemperature}%";
            string stringIntensity = $"{finalIntensity}%";

            var actionArgs = new List<ActionArgs>();
            
            // Commands go through the first connected gateway whose model parses as HUB, not
            // through the light's GatewayUid. With no such gateway, nothing is sent.
            var gatewayPhilips = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.HUB);
            if (gatewayPhilips != null)
            {
                if (whiteTemperatureCommand != null && intensityCommand != null)
                {
                    // Hue lights always get both commands. Other lights get only the values that
                    // differ from the last ones received or sent, and each stored value is updated
                    // as it is added.
                    if (_isPhilipsHue)
                    {
                        actionArgs.Add(whiteTemperatureCommand.Command()(stringWhiteTemperature));
                        actionArgs.Add(intensityCommand.Command()(stringIntensity));
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug($"Previous values are {_previousWhiteTemperatureValue} and {_previousIntensityValue}");

                        if (_previousWhiteTemperatureValue != finalWhiteTemperature)
                        {
                            actionArgs.Add(whiteTemperatureCommand.Command()(stringWhiteTemperature));
                            _previousWhiteTemperatureValue = finalWhiteTemperature;
                        }

                        if (_previousIntensityValue != finalIntensity)
                        {
                            actionArgs.Add(intensityCommand.Command()(stringIntensity));
                            _previousIntensityValue = finalIntensity;
                        }
                    }
                }

                // This call is made whenever a hub gateway exists, even if the list is empty
                // because a command is missing or nothing changed.
                gatewayPhilips.SendCommand(actionArgs, null, true);
            }


        }

        private ByMeLib.DataModel.SystemFunctionData GetDynamicDimmerSf()
        {
            // Opens a separate Realm, reads the first match for _uid, converts it with ToUnmanaged
            // and disposes that Realm. The as cast yields null for any other type, and callers
            // guard the result with null-conditional access.
            var realm = ByMeRealmProvider.GetRealm();

            var sf = realm.GetDynamicDimmerLightByUid(_uid).FirstOrDefault().ToUnmanaged() as ByMeLib.DataModel.SystemFunctionData;
            realm.TryDispose();
            return sf;
        }

        public override void Dispose()
        {
            // Only the Realm opened in the constructor is released here; the two subscriptions are
            // disposed in OnDisappearing.
            _realmInstance.TryDispose();
        }
    }
}
