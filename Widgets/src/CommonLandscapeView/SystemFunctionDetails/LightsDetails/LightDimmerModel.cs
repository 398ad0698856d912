/*
 * Drives a light detail view with an on/off icon, an optional constant-light-control icon and a
 * brightness slider, sizing them per device type and keeping them in step with stored light state.
 * Icons and the slider value are built from the light whose Idsf equals LightItemId, read from a
 * Realm, and Callback takes collection change notifications and refreshes only what differs from
 * cached last-seen values. Slider value-changing events send brightness commands throttled by a
 * one-second interval, and the value-changed event sends a final command after a 500 ms settle
 * delay. While the user drags, and until about two seconds after the final command, _isMovingByMe
 * stops incoming brightness changes from moving the slider. LightItemId must be set before
 * AddCommand, SetUpWidget or any command handler runs.
 */
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.Common;
using Comm.Log;
using Realms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Widgets.ColorSliderPicker;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.SimpleSlider;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    /// <summary>
    /// Keeps its own Realm for building the command icons; every other lookup opens and disposes a
    /// short-lived Realm per call.
    /// </summary>
    public class LightDimmerModel : BaseViewModel, IDisposable
    {
        #region Fields

        private int _circleFadingShowSideSize;
        private int _colorSliderPickerWidth;
        private int _colorSliderPickerHeight;
        private bool _pickerIsVisible;
        private int _strokeSize;
        private int _widgetTextSize;
        private int _marginBottomText;
        private int _sliderTopMargin;
        private Color _sliderStrokeColor;
        /// <summary>
        /// Backing field named STrap as it stands; it is set together with _sliderStrokeColor in
        /// every SetSize branch except the mts branches, which set both to white.
        /// </summary>
        private Color _sTrapStrokeColor;

        /// <summary>
        /// Icon colors for the constant-light-control icon: _activeColor is used when its state is
        /// "Enabled" and _inactiveColor for any other non-empty state.
        /// </summary>
        private readonly SKColor _activeColor;
        private readonly SKColor _inactiveColor;
        private IconWidgetView _onOffCommandIcon;
        private IconWidgetView _clControlCommandIcon;
        private IconWidgetViewModel _onOffCommandIconViewModel;
        private IconWidgetViewModel _clControlCommandIconViewModel;
        /// <summary>
        /// Subscription of the one-second interval that re-grants _permissionToSendCommand while
        /// the slider is being dragged; null means no throttle window is running.
        /// </summary>
        private IDisposable _setIntervalForDimmerCommandDisposable;
        /// <summary>
        /// Subscription of the two-second timer that clears _isMovingByMe; it disposes itself and
        /// resets to null on its first tick.
        /// </summary>
        private IDisposable _setIsMovingDisposable;
        /// <summary>
        /// True while this view is changing brightness, so Callback does not push stale Realm
        /// values back into the slider mid-drag.
        /// </summary>
        private bool _isMovingByMe;

        /// <summary>
        /// Throttle gate: SendIntensityCommand sends only when this is true and then clears it, so
        /// a drag emits at most one command per interval tick.
        /// </summary>
        private bool _permissionToSendCommand;
        /// <summary>
        /// Cleared by every value-changing event, so a final command scheduled by
        /// SendFinalDimmerCommand is dropped if dragging resumes within its 500 ms delay.
        /// </summary>
        private bool _permissionToSendFinalCommand;
        /// <summary>
        /// Last-seen state values, used to skip icon and slider updates when a change notification
        /// carries the same value.
        /// </summary>
        private string _oldValueOnOff;
        private string _oldValueDimmer;
        private string _oldValueClControl;

        /// <summary>
        /// Used only by AddCommand and released in Dispose.
        /// </summary>
        private readonly Realm _realmInstance;

        #endregion //Fields

        #region Properties        
        public int CircleFadingShowSideSize
        {
            get => _circleFadingShowSideSize;
            set => SetProperty(ref _circleFadingShowSideSize, value);
        }

        public int ColorSliderPickerWidth
        {
            get => _colorSliderPickerWidth;
            set => SetProperty(ref _colorSliderPickerWidth, value);
        }

        public int ColorSliderPickerHeight
        {
            get => _colorSliderPickerHeight;
            set => SetProperty(ref _colorSliderPickerHeight, value);
        }

        public bool PickerIsVisible
        {
            get => _pickerIsVisible;
            set => SetProperty(ref _pickerIsVisible, value);
        }

        public int StrokeSize
        {
            get => _strokeSize;
            set => SetProperty(ref _strokeSize, value);
        }

        public Color SliderStrokeColor
        {
            get => _sliderStrokeColor;
            set => SetProperty(ref _sliderStrokeColor, value);
        }

        public Color STrapStrokeColor
        {
            get => _sTrapStrokeColor;
            set => SetProperty(ref _sTrapStrokeColor, value);
        }

        public int WidgetTextSize
        {
            get => _widgetTextSize;
            set => SetProperty(ref _widgetTextSize, value);
        }

        public int MarginBottomText
        {
            get => _marginBottomText;
            set => SetProperty(ref _marginBottomText, value);
        }

        public int SliderTopMargin
        {
            get => _sliderTopMargin;
            set => SetProperty(ref _sliderTopMargin, value);
        }

        /// <summary>
        /// Idsf of the light shown; all Realm lookups filter on it.
        /// </summary>
        public int LightItemId { get; set; }
        #endregion // Properties

        #region Constructor

        public LightDimmerModel()
        {
            _sliderStrokeColor = Color.White;
            _sTrapStrokeColor = Color.White;
            _activeColor = UIHelper.Yellow.ToSKColor();
            _inactiveColor = UIHelper.IconGrayBackground.ToSKColor();

            // Empty caches hold no digits, so EqualForDimmer returns false for them and the first
            // brightness notification always refreshes the slider.
            _oldValueOnOff = string.Empty;
            _oldValueDimmer = string.Empty;
            _oldValueClControl = string.Empty;

            _realmInstance = ByMeRealmProvider.GetRealm();
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Recomputes layout sizes as fractions of the available width and height; the base call
        /// runs first, then the derived values overwrite what this class owns.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);

            // mts devices set margins and header sizes here as well; the other branches leave
            // those to the base call.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    {
                        Margin = (int)(width * 0.021);
                        MarginGridDetails = (int)(width * 0.03);
                        MarginRightGridDetails = (int)(width * 0.059);
                        MarginLeftGridDetails = (int)(width * 0.055);
                        HeaderHeight = (int)(height * 0.125);
                        MarginTopGridDetails = (int)(height * 0.125);
                        ColorSliderPickerHeight = (int)(height * 0.562);
                        ColorSliderPickerWidth = (int)(width * 0.042);
                        WidgetTextSize = (int)(height * 0.037);
                        FooterHeight = (int)(height * 0.1);
                        StrokeSize = 2;
                        SliderStrokeColor = Color.White;
                        STrapStrokeColor = Color.White;
                        break;
                    }
                case DeviceType.tablet4_3:
                    {
                        MarginGridDetails = (int)(width * 0.086);
                        MarginRightGridDetails = (int)(width * 0.061);
                        SliderTopMargin = (int)(height * 0.05);
                        ColorSliderPickerWidth = (int)(width * 0.053);
                        // The top margin is taken off before scaling, e.g. height 1000 gives
                        // SliderTopMargin 50 and picker height (int)(950 * 0.585) = 555.
                        ColorSliderPickerHeight = (int)((height - SliderTopMargin) * 0.585);
                        WidgetTextSize = (int)(height * 0.037);
                        FooterHeight = (int)(height * 0.1);
                        StrokeSize = 5;
                        SliderStrokeColor = UIHelper.BorderGray;
                        STrapStrokeColor = UIHelper.White60;
                        break;
                    }
                case DeviceType.tablet16_9:
                    {
                        MarginGridDetails = (int)(width * 0.074);
                        MarginRightGridDetails = (int)(width * 0.055);
                        SliderTopMargin = (int)(height * 0.07);
                        ColorSliderPickerWidth = (int)(width * 0.0425);
                        ColorSliderPickerHeight = (int)((height - SliderTopMargin) * 0.601);
                        StrokeSize = 5;
                        WidgetTextSize = (int)(height * 0.037);
                        FooterHeight = (int)(height * 0.1);
                        SliderStrokeColor = UIHelper.BorderGray;
                        STrapStrokeColor = UIHelper.White60;
                        break;
                    }
                // Example: width 400 and height 800 give picker 48 by 320, text size (int)21.6 =
                // 21, top margin (int)21.2 = 21 and footer 80.
                case DeviceType.mobile:
                    {
                        SliderStrokeColor = UIHelper.BorderGray;
                        STrapStrokeColor = UIHelper.White60;
                        ColorSliderPickerWidth = (int)(width * 0.12);
                        ColorSliderPickerHeight = (int)(height * 0.4);
                        StrokeSize = 4;
                        WidgetTextSize = (int)(height * 0.027);
                        SliderTopMargin = (int)(height * 0.0265);
                        FooterHeight = (int)(height * 0.1);
                        break;
                    }
                default:
                    {
                        ColorSliderPickerWidth = (int)(width * 0.05);
                        ColorSliderPickerHeight = (int)(height * 0.6);
                        WidgetTextSize = (int)(height * 0.037);
                        FooterHeight = (int)(height * 0.15);
                        StrokeSize = 5;
                        SliderStrokeColor = UIHelper.BorderGray;
                        STrapStrokeColor = UIHelper.White60;
                        break;
                    }
            }

            // Applies to every device type; the picker is shown only after the sizes above exist.
            MarginBottomText = (int)(height * 0.055);
            CircleFadingShowSideSize = (int)(width * 0.24);
            PickerIsVisible = true;
        }

        /// <summary>
        /// Change handler for the Realm collection holding the light: compares each tracked state
        /// with its cached value and updates only the widget whose value moved.
        /// </summary>
        public void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error, ColorSliderPicker.ColorSliderPicker picker)
        {
            // A notification error is logged and no widget is touched.
            if (error != null)
            {
                LogBroker.Instance.TraceError(error.Message);
                return;
            }

            // A null change set means nothing to diff, so no widget is touched.
            if (changes != null)
            {
                try
                {
                    // All states are read from the first item of the collection, while the on/off
                    // icon update below is given the modified item at index i.
                    if (sender.FirstOrDefault() is { } light)
                    {
                        foreach (int i in changes.ModifiedIndices)
                        {
                            StateSFData stateSFdata = light.States
                                .FirstOrDefault(s => SFETypeEnum.SFE_State_OnOff.Equals(s.Sfetype));
                            // Refreshes the on/off icon only when the state value differs from the
                            // cache, then stores the new value so repeated notifications do
                            // nothing.
                            if (_onOffCommandIcon != null && stateSFdata != null && _oldValueOnOff != stateSFdata.Value)
                            {
                                _onOffCommandIcon.ViewModel.Update(sender[i]);
                                _oldValueOnOff = stateSFdata.Value;
                            }

                            var clControlStateSFdata = light.States
                                .FirstOrDefault(s => SFETypeEnum.SFE_State_ConstantLightControl.Equals(s.Sfetype));

                            // Recolors the constant-light-control icon through UpdateIconState on
                            // a state change; skipped when that icon was never created by
                            // AddCommand.
                            if (_clControlCommandIcon != null && clControlStateSFdata != null && _oldValueClControl != clControlStateSFdata.Value)
                            {
                                UpdateIconState(clControlStateSFdata.Value, _clControlCommandIcon, _clControlCommandIcon.ViewModel);
                                _oldValueClControl = clControlStateSFdata.Value;
                            }

                            // Brightness changes are ignored while the user drags or shortly
                            // after, since the Realm may still hold older values than the slider.
                            if (!_isMovingByMe)
                            {
                                StateSFData stateSFdataDimmer = light.States
                                    ?.FirstOrDefault(s => SFETypeEnum.SFE_State_Brightness.Equals(s.Sfetype));
                                // Uses a tolerance rather than string equality, so a stored "45%"
                                // against an incoming "46%" does not reload the slider.
                                if (stateSFdataDimmer != null && !EqualForDimmer(_oldValueDimmer, stateSFdataDimmer.Value))
                                {
                                    SetUpWidget(picker);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the refresh is traced and swallowed, so a bad state
                    // value cannot escape this handler.
                    ex.TraceException();
                }
            }
        }

        /// <summary>
        /// Compares the first run of digits in each string and treats values as equal when they
        /// differ by less than 2: "45%" vs "46%" is true, "45%" vs "47%" is false. If either string
        /// has no digits, the result is false.
        /// </summary>
        private static bool EqualForDimmer(string oldValueDimmer, string newValueDimmer)
        {
            var oldValue = Regex.Match(oldValueDimmer, @"\d+").Value;
            var newValue = Regex.Match(newValueDimmer, @"\d+").Value;

            if (int.TryParse(oldValue, out int intOldValue) && int.TryParse(newValue, out int intNewValue))
            {
                if (intOldValue > intNewValue)
                {
                    return intOldValue - intNewValue < 2;
                }
                else
                {
                    return intNewValue - intOldValue < 2;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the current brightness of the light into the slider and records it as the
        /// last-seen dimmer value.
        /// </summary>
        public void SetUpWidget(ColorSliderPicker.ColorSliderPicker picker)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData light = realm.GetLights()
                .FirstOrDefault(l => l.Idsf == LightItemId);

            // Null-conditional lookups: a missing light, state list or brightness state leaves the
            // slider unchanged.
            StateSFData stateSFdata = light?.States?.FirstOrDefault(ls => SFETypeEnum.SFE_State_Brightness.Equals(ls.Sfetype));

            // Comparing with false skips both a null Value and the "unknown" value, in any letter
            // case.
            if (stateSFdata?.Value.Equals("unknown", StringComparison.CurrentCultureIgnoreCase) == false)
            {
                string lastResult = stateSFdata.Value;
                // Cached before parsing, so later notifications are compared against what was last
                // applied.
                _oldValueDimmer = lastResult;
                var valueDouble = Regex.Match(lastResult, @"\d+").Value;
                // Only the first digit run is parsed, e.g. "72%" sets the slider to 72; text with
                // no digits sets nothing.
                if (!valueDouble.Equals("") && double.TryParse(valueDouble, out double result))
                {
                    // The picker is a view, so its value is set on the main thread; this method
                    // may run from a Realm callback.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        picker.SetValue(result);
                    });
                }
            }
            // The Realm opened at the start of this method is released after the lookup; the
            // picker update above already holds the parsed number.
            realm.TryDispose();
        }

        /// <summary>
        /// Builds the on/off icon into the left stack and, for constant-control lights when a right
        /// stack is given, the constant-light-control icon into the right stack, caching their
        /// current state values.
        /// </summary>
        public void AddCommand(StackLayout commandStackLeft, StackLayout commandStackRight)
        {
            SystemFunctionData light = _realmInstance.GetLights()
                .FirstOrDefault(l => l.Idsf == LightItemId);

            StateSFData stateSFdata = light?.States
                .FirstOrDefault(c => SFETypeEnum.SFE_State_OnOff.Equals(c.Sfetype));

            // Seeding the cache keeps the first notification with an unchanged value from
            // redrawing the icon.
            if (stateSFdata != null)
            {
                _oldValueOnOff = stateSFdata.Value;
            }

            _onOffCommandIconViewModel = IconWidgetConverter.FromISystemFunction(light);
            _onOffCommandIconViewModel.IsOnOffCommand = true;
            _onOffCommandIcon = new IconWidgetView
            {
                ViewModel = _onOffCommandIconViewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Taps go to OnOffCommandIconTapped, which reads the light afresh from Realm rather
            // than using this light object.
            _onOffCommandIcon.TapCmd = new Command((_) => OnOffCommandIconTapped());
            commandStackLeft.Children.Add(_onOffCommandIcon);

            // The second icon is created only for the constant-control light subtype; otherwise
            // _clControlCommandIcon stays null and Callback skips it.
            if (commandStackRight != null && light?.Sstype.Equals(SSTypeEnum.SS_Light_ConstantControl) == true)
            {
                StateSFData clControlStateSfData = light.States
                   .FirstOrDefault(c => SFETypeEnum.SFE_State_ConstantLightControl.Equals(c.Sfetype));

                if (clControlStateSfData != null)
                {
                    _oldValueClControl = clControlStateSfData.Value;
                }

                _clControlCommandIconViewModel = new IconWidgetViewModel(light, false, false)
                {
                    TopTitle = string.Empty,
                    Title = AppResources.ConstantLigthControlTitle,
                    SvgName = SSTypeEnum.SS_Light_ConstantControl,
                    Shape = IconWidgetShape.Circle
                };
                _clControlCommandIcon = new IconWidgetView
                {
                    ViewModel = _clControlCommandIconViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TapCmd = new Command((_) => ClControlCommandIconTapped())
                };
                // Applies the initial colors; a missing state passes null and leaves the view
                // model's default colors.
                UpdateIconState(clControlStateSfData?.Value, _clControlCommandIcon, _clControlCommandIcon.ViewModel);
                commandStackRight.Children.Add(_clControlCommandIcon);
            }
        }

        /// <summary>
        /// Sets the constant-light-control colors: "Enabled" (exact, case-sensitive) gives a black
        /// symbol on _activeColor, any other non-empty state gives white on _inactiveColor, and a
        /// null or empty state changes nothing.
        /// </summary>
        private void UpdateIconState(string state, IconWidgetView icon, IconWidgetViewModel viewModel)
        {
            {
                if (!string.IsNullOrEmpty(state))
                {
                    if (state.Equals("Enabled"))
                    {
                        viewModel.SvgColor = SKColors.Black;
                        viewModel.BackgroundColor = _activeColor;
                    }
                    else
                    {
                        viewModel.SvgColor = SKColors.White;
                        viewModel.BackgroundColor = _inactiveColor;
                    }
                    // Redraws the icon so the new colors appear; skipped when nothing changed.
                    icon.InvalidateSurface();
                }
            }
        }

        /// <summary>
        /// Sends the on/off command for the light; nothing is sent if the light or its on/off
        /// command is missing.
        /// </summary>
        private void OnOffCommandIconTapped()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData light = realm.GetLights()
                .FirstOrDefault(l => l.Idsf == LightItemId);
            if (light != null)
            {
                // The value sent is the one returned by this helper for the current icon view
                // model.
                var value = Common.Utils.ForceIconUpdateBeforeChangeStatus(_onOffCommandIconViewModel);

                ActionCommand command = light.Commands.FirstOrDefault(c => SFETypeEnum.SFE_Cmd_OnOff.Equals(c.Sfetype));
                if (command != null)
                {
                    ConnectionSetupService.Instance.SendCommand(value, command, light.GatewayUid);
                }
            }
            realm.TryDispose();
        }

        /// <summary>
        /// Toggles constant light control: sends "Disabled" when the stored state is exactly
        /// "Enabled", and "Enabled" for any other or missing state.
        /// </summary>
        private void ClControlCommandIconTapped()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData light = realm.GetLights()
                .FirstOrDefault(l => l.Idsf == LightItemId);
            if (light != null)
            {
                string value = "Enabled";

                StateSFData clControlStateSfData = light.States
                    .FirstOrDefault(c => SFETypeEnum.SFE_State_ConstantLightControl.Equals(c.Sfetype));
                if (clControlStateSfData?.Value == "Enabled")
                {
                    value = "Disabled";
                }

                ActionCommand command = light.Commands.FirstOrDefault(c => SFETypeEnum.SFE_Cmd_ConstantLightControl.Equals(c.Sfetype));
                string gatewayUid = light.GatewayUid;
                // A missing command is logged as an error instead of being sent.
                if (command != null)
                {
                    ConnectionSetupService.Instance.SendCommand(value, command, gatewayUid);
                }
                else
                {
                    LogBroker.Instance.TraceError("No command SFE_Cmd_ConstantLightControl found for this Item");
                }
            }
            realm.TryDispose();
        }

        /// <summary>
        /// Value-changed handler: stops the drag throttle, then schedules the final brightness
        /// command.
        /// </summary>
        public void SendIntensityCommandOnValueChanged(object sender, SliderEventArgs e)
        {
            // Disposing and nulling the interval lets the next drag start a fresh window with
            // permission granted at once.
            if (_setIntervalForDimmerCommandDisposable != null)
            {
                _setIntervalForDimmerCommandDisposable.TryDispose();
                _setIntervalForDimmerCommandDisposable = null;
            }
            SendFinalDimmerCommand(e);
        }

        /// <summary>
        /// Value-changing handler: cancels any pending final command, makes sure the throttle
        /// interval runs, then tries to send the current value.
        /// </summary>
        public void SendIntensityCommandOnValueChanging(object sender, SliderEventArgs e)
        {
            _permissionToSendFinalCommand = false;
            SetIntervalForDimmerCommand();
            SendIntensityCommand(e);
        }

        /// <summary>
        /// Converts the slider value to a percent string and sends it only when the throttle gate
        /// is open; the cache and the moving flag are updated even when the send is skipped.
        /// </summary>
        private void SendIntensityCommand(SliderEventArgs eventArgs)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData light = realm.GetLights()
                .FirstOrDefault(l => l.Idsf == LightItemId);

            if (light != null)
            {
                ActionCommand command = light.Commands.FirstOrDefault(c => SFETypeEnum.SFE_Cmd_Brightness.Equals(c.Sfetype));
                if (command != null)
                {
                    string gatewayUid = light.GatewayUid;
                    // Truncates, then maps values under 2 to 0: 1.7 becomes "0%" and 57.9 becomes
                    // "57%".
                    var intValue = (int)eventArgs.Value;
                    if (intValue < 2)
                        intValue = 0;
                    var value = intValue + "%";
                    // Cached so Callback sees the echoed value as equal and does not move the
                    // slider back.
                    _oldValueDimmer = value;
                    _isMovingByMe = true;
                    LogBroker.Instance.TraceDebug("IsMovingByMe: " + _isMovingByMe);

                    if (_permissionToSendCommand)
                    {
                        LogBroker.Instance.TraceDebug("LightDimmerDetail: Send command");
                        ConnectionSetupService.Instance.SendCommand(value, command, gatewayUid);
                        // Closing the gate makes further drag events wait for the next interval
                        // tick or the final command.
                        _permissionToSendCommand = false;
                    }
                    else
                    {
                        LogBroker.Instance.TraceWarning("LightDimmerDetail: PermissionToSendCommand = false");
                    }
                }
                else
                {
                    LogBroker.Instance.TraceError("No command SFE_Cmd_Brightness found for this Item");
                }
            }

            realm.TryDispose();
        }

        /// <summary>
        /// Starts a two-second timer that clears _isMovingByMe on its first tick and disposes
        /// itself; a call while a timer is running starts nothing new.
        /// </summary>
        private void SetIsMoving()
        {
            if (_setIsMovingDisposable == null)
            {
                var setIsMovingAction = new Action(() =>
                {
                    _isMovingByMe = false;
                    LogBroker.Instance.TraceDebug("IsMovingByMe: " + _isMovingByMe);
                    // The action disposes the field itself, so the interval stops after one tick
                    // and a later SetIsMoving can start a new timer.
                    _setIsMovingDisposable.TryDispose();
                    _setIsMovingDisposable = null;
                });

                var setIsMovingDisposable = Observable.Interval(TimeSpan.FromSeconds(2));
                _setIsMovingDisposable = setIsMovingDisposable.Subscribe((_) =>
                {
                    Task.Run(setIsMovingAction);
                });
            }
        }

        /// <summary>
        /// Opens the throttle at once and starts a one-second interval that reopens it on each
        /// tick; calls while the interval runs change nothing.
        /// </summary>
        private void SetIntervalForDimmerCommand()
        {
            if (_setIntervalForDimmerCommandDisposable == null)
            {
                _permissionToSendCommand = true;
                var sendCommandWithIntervalAction = new Action(() =>
                {
                    _permissionToSendCommand = true;
                    LogBroker.Instance.TraceDebug("LightDimmerDetail: PermissionToSendCommand = true");
                });

                var sendCommandWithInterval = Observable.Interval(TimeSpan.FromMilliseconds(1000));
                _setIntervalForDimmerCommandDisposable = sendCommandWithInterval.Subscribe((x) =>
                {
                    Task.Run(sendCommandWithIntervalAction);
                });
            }
        }

        /// <summary>
        /// Sends the final brightness after 500 ms unless a value-changing event clears
        /// _permissionToSendFinalCommand first, e.g. a release followed by renewed dragging within
        /// 500 ms sends no final command.
        /// </summary>
        private void SendFinalDimmerCommand(SliderEventArgs args)
        {
            _permissionToSendFinalCommand = true;
            Task.Run(async () =>
            {
                await Task.Delay(500).ConfigureAwait(true);
                if (_permissionToSendFinalCommand)
                {
                    // Forces the gate open so the final value is sent even if the throttle had
                    // just closed it.
                    _permissionToSendCommand = true;
                    LogBroker.Instance.TraceDebug("LightDimmerDetails: Sending Final Command");
                    SendIntensityCommand(args);
                    // Starts the two-second countdown after which incoming Realm brightness
                    // changes may move the slider again.
                    SetIsMoving();
                }
            });
        }

        /// <summary>
        /// Releases both icons, both timer subscriptions and the Realm kept for AddCommand.
        /// </summary>
        public void Dispose()
        {
            _onOffCommandIcon.TryDispose();
            _clControlCommandIcon.TryDispose();
            _setIntervalForDimmerCommandDisposable.TryDispose();
            _setIsMovingDisposable.TryDispose();
            _realmInstance.TryDispose();
        }
        #endregion // Methods
    }
}
