/*
 * Drives a light dimmer detail screen. It sizes the layout for each device type, builds the on/off
 * and constant-light-control command icons, refreshes those icons and the color slider picker from
 * Realm change notifications, and throttles brightness commands while the user drags the slider.
 * Slider drags go through SendIntensityCommandOnValueChanging, which sends the latest value once a
 * second, and SendIntensityCommandOnValueChanged, which stops that timer and sends a final value.
 * While the slider is being moved, _isMovingByMe keeps incoming brightness changes from moving it
 * back. The _oldValue* strings hold the last values seen, so icons and the picker are only updated
 * when a value really changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Realms;
using Xamarin.Forms;
using ByMeLib.DataModel;
using ByMeLib.Database;
using System.Reactive.Linq;
using ByMeLib.Resx;
using LogBroker = Comm.Log.LogBroker;
using System.Text.RegularExpressions;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Connections;
using Widgets.ColorSliderPicker;
using Widgets.SimpleSlider;
using ByMeLib.Helper;
using Widgets.ViewModels;
using ByMeLib.ExtensionsAndUtils;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    public partial class LightDimmerViewModel : BaseViewModel, IDisposable
    {
        #region ViewModel Bindable VARIABLES

        private int _circleFadingShowSideSize;
        private int _colorSliderPickerWidth;
        private int _colorSliderPickerHeight;
        private bool _pickerIsVisible;
        private int _strokeSize;
        private int _widgetTextSize;
        private int _marginBottomText;
        private int _sliderTopMargin;
        /// <summary>
        /// Both stroke colors start as white in the constructor and are replaced per device type in
        /// SetSize.
        /// </summary>
        private Color _sliderStrokeColor;
        private Color _sTrapStrokeColor;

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

        #endregion ViewModel Bindable VARIABLES

        #region Constructors

        /// <summary>
        /// The empty-string seeds make the first comparison in Callback differ from any real state.
        /// For example, EqualForDimmer("", "40%") fails to parse the empty match and returns false,
        /// so the picker reloads. The Realm opened here stays open for AddCommand and is released
        /// only in Dispose.
        /// </summary>
        public LightDimmerViewModel()
        {
            _sliderStrokeColor = Color.White;
            _sTrapStrokeColor = Color.White;
            _oldValueOnOff = string.Empty;
            _oldValueDimmer = string.Empty;
            _oldValueClControl = string.Empty;
            _realmInstance = ByMeRealmProvider.GetRealm();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used in page after father constructor hasing set width and height properties. Properties will be Setted using DeviceType Enum
        /// </summary>
        public void SetSize(double width, double height)
        {
            // The base call sets the shared sizes first. Margin, HeaderHeight and
            // MarginTopGridDetails are set only in the mts branch below, so other device types
            // keep whatever the base assigned.
            base.SetSize(width, height);

            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    // Values are truncated, not rounded. For example, width 1280 gives Margin
                    // (int)26.88 = 26 and MarginLeftGridDetails (int)70.4 = 70.
                    Margin = (int)(width * 0.021);
                    MarginGridDetails = (int)(width * 0.030);
                    MarginRightGridDetails = (int)(width * 0.059);
                    MarginLeftGridDetails = (int)(width * 0.055);
                    HeaderHeight = (int)(height * 0.125);
                    MarginTopGridDetails = (int)(height * 0.125);
                    ColorSliderPickerHeight = (int)(height * 0.562);
                    ColorSliderPickerWidth = (int)(width * 0.042);
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    FooterHeight = (int)(height * 0.100);
                    StrokeSize = 2;
                    SliderStrokeColor = Color.White;
                    STrapStrokeColor = Color.White;
                    break;

                case DeviceType.tablet4_3:
                    MarginGridDetails = (int)(width * 0.086);
                    MarginRightGridDetails = (int)(width * 0.061);
                    SliderTopMargin = (int)(height * 0.05);
                    ColorSliderPickerWidth = (int)(width * 0.053);
                    // The picker height is taken from the height left after the top margin, so
                    // SliderTopMargin must be assigned first. For example, height 800 gives
                    // SliderTopMargin 40 and a picker height of (int)(760 * 0.585) = 444.
                    ColorSliderPickerHeight = (int)((height - SliderTopMargin) * 0.585);
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    FooterHeight = (int)(height * 0.100);
                    StrokeSize = 5;
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;

                case DeviceType.tablet16_9:
                    MarginGridDetails = (int)(width * 0.074);
                    MarginRightGridDetails = (int)(width * 0.055);
                    SliderTopMargin = (int)((height * 0.07));
                    ColorSliderPickerWidth = (int)(width * 0.0425);
                    ColorSliderPickerHeight = (int)((height - SliderTopMargin) *0.601);
                    StrokeSize = 5;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    FooterHeight = (int)(height * 0.100);
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;

                case DeviceType.mobile:
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    ColorSliderPickerWidth = (int)(width * 0.12);
                    ColorSliderPickerHeight = (int)(height * 0.4);
                    StrokeSize = 4;
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    SliderTopMargin = (int)(height * 0.0265);
                    FooterHeight = (int)(height * 0.100);
                    break;

                // Any device type not listed falls back to these proportions. Margin is not set
                // here and the footer is taller (15% of height).
                default:
                    ColorSliderPickerWidth = (int)(width * 0.05);
                    ColorSliderPickerHeight = (int)(height * 0.6);
                    WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                    FooterHeight = (int)(height * 0.150);
                    StrokeSize = 5;
                    SliderStrokeColor = UIHelper.BorderGray;
                    STrapStrokeColor = UIHelper.White60;
                    break;
            }

            // These three values are set for every device type. PickerIsVisible only becomes true
            // once sizes are known, so the picker is not shown before SetSize runs.
            MarginBottomText = (int)(height * 0.055);
            CircleFadingShowSideSize = (int)(width * 0.24);
            PickerIsVisible = true;
        }

        /// <summary>
        /// The signature matches a Realm collection notification plus the picker to update. An
        /// error is rethrown, and a null change set (as Realm delivers on the first notification)
        /// does nothing. Only the first item of the collection is read for states, once per
        /// modified index.
        /// </summary>
        public void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error, ColorSliderPicker.ColorSliderPicker picker)
        {
            if (error != null)
            {
                throw error;
            }

            if (changes == null)
            {
                return;
            }

            var item = sender.FirstOrDefault();

            if (item == null)
            {
                return;
            }

            foreach (var index in changes.ModifiedIndices)
            {
                var stateOnOff = item.States.FirstOrDefault(s => "SFE_State_OnOff".Equals(s.Sfetype));

                // The on/off icon is refreshed only when the state text differs from the cached
                // value, which avoids redraws for unrelated modifications.
                if (_onOffCommandIcon != null && stateOnOff != null && _oldValueOnOff != stateOnOff.Value)
                {
                    // Update Led Status
                    _onOffCommandIcon.ViewModel.Update(sender[index]);
                    _oldValueOnOff = stateOnOff.Value;
                }

                var stateClControl = item.States.FirstOrDefault(s => "SFE_State_ConstantLightControl".Equals(s.Sfetype));

                if (_clControlCommandIcon != null && stateClControl != null && _oldValueClControl != stateClControl.Value)
                {
                    //Update Led Status
                    UpdateIconState(stateClControl.Value, _clControlCommandIcon.ViewModel);
                    _oldValueClControl = stateClControl.Value;
                }

                var stateDim = item?.States?.FirstOrDefault(s => "SFE_State_Brightness".Equals(s.Sfetype));

                // During a drag and for about 2.5 seconds after release, incoming brightness is
                // ignored. Otherwise echoes of earlier commands would snap the slider back.
                if (_isMovingByMe)
                {
                    continue;
                }

                if (stateDim == null)
                {
                    continue;
                }

                // The picker reloads only when the stored value and the incoming value differ by 2
                // or more, or when either cannot be parsed.
                if (!EqualForDimmer(_oldValueDimmer, stateDim.Value))
                {
                    SetUpWidget(picker);
                }
            }
        }

        /// <summary>
        /// Compares the first run of digits in each string with a tolerance of one. For example,
        /// "45%" against "46%" gives 1 &lt; 2, so they count as equal. "45%" against "50%" gives 5,
        /// so they do not. An empty or digitless string fails TryParse and the result is false.
        /// </summary>
        private static bool EqualForDimmer(string oldValueDimmer, string newValueDimmer)
        {
            var oldValueString = Regex.Match(oldValueDimmer, @"\d+").Value;
            var newValueString = Regex.Match(newValueDimmer, @"\d+").Value;

            if (!int.TryParse(oldValueString, out var storeValue) || !int.TryParse(newValueString, out var remoteValue))
            {
                return false;
            }

            if (storeValue <= remoteValue)
            {
                return remoteValue - storeValue < 2;
            }

            // oldValueDimmer greater than newValueDimmer
            return storeValue - remoteValue < 2;
        }

        /// <summary>
        /// Opens its own short-lived Realm, finds the light whose Idsf equals LightItemId and reads
        /// its brightness state, then pushes the parsed number to the picker.
        /// </summary>
        public void SetUpWidget(ColorSliderPicker.ColorSliderPicker picker)
        {
            var realmInstance = ByMeRealmProvider.GetRealm();
            var auxObj = realmInstance.GetLights().FirstOrDefault(l => l.Idsf == LightItemId);
            var stateBrightness = auxObj?.States?.FirstOrDefault(ls => "SFE_State_Brightness".Equals(ls.Sfetype));

            // Returns early when the light, its states or the brightness state is missing, or when
            // the value is "unknown" in any letter case. The Realm is disposed on each exit path.
            if (!(stateBrightness?.Value.Equals("unknown", StringComparison.OrdinalIgnoreCase) == false))
            {
                realmInstance.TryDispose();
                return;
            }

            var stringBrightness = stateBrightness.Value;

            // The cache is updated before parsing, so even a value without digits becomes the new
            // reference for EqualForDimmer.
            _oldValueDimmer = stringBrightness; //Aggiorno il valore da inviare per il controllo nell'on/off

            var brightnessValue = Regex.Match(stringBrightness, @"\d+").Value;

            if (brightnessValue.Equals(string.Empty) || !double.TryParse(brightnessValue, out var number))
            {
                realmInstance.TryDispose();
                return;
            }

            // The picker is a UI control, and callers such as Callback may run off the main
            // thread, so the update is marshalled there. The lambda captures only the parsed
            // number, so the Realm can be disposed right after.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(()=>
            {
                picker.SetValue(number);
            });


            realmInstance.TryDispose();
        }

        /// <summary>
        /// Build On/Off and Constant Light Control command
        /// </summary>
        public void AddCommand(StackLayout commandStackLeft, StackLayout commandStackRight)
        {
            var auxObj = _realmInstance.GetLights().FirstOrDefault(l => l.Idsf == LightItemId);
            var postOffState = auxObj?.States?.FirstOrDefault(c => "SFE_State_OnOff".Equals(c.Sfetype));

            if (postOffState != null)
            {
                _oldValueOnOff = postOffState.Value;
            }

            _onOffCommandIconViewModel = new SystemFunctionDataViewModel(auxObj)
            {
                 IsOnOffCommand = true
            };

            _onOffCommandIcon = new IconWidgetView
            {
                 ViewModel = _onOffCommandIconViewModel,
                                                 VerticalOptions = LayoutOptions.FillAndExpand,
                                                 HorizontalOptions = LayoutOptions.FillAndExpand,
                                                 TapCmd = 	new Command(_ => OnOffCommandIconTapped())
            };
            commandStackLeft.Children.Add(_onOffCommandIcon);

            if (commandStackRight == null)
            {
                return;
            }

            if (auxObj?.Sstype.Equals("SS_Light_ConstantControl") != true)
            {
                return;
            }

            var postConstCtrlState = auxObj?.States?.FirstOrDefault(c => "SFE_State_ConstantLightControl".Equals(c.Sfetype));

            if (postConstCtrlState != null)
            {
                _oldValueClControl = postConstCtrlState.Value;
            }

            // Only the exact text "Enabled" shows the icon as active. Any other value, or a
            // missing state, shows it as not active.
            var ctrlState = postConstCtrlState?.Value == "Enabled" ? IconWidgetState.Active : IconWidgetState.NotActive;
            _clControlCommandIconViewModel = new IconWidgetViewModel(null, false)
            {
                 TopTitle = string.Empty,
                                           Title = AppResources.ConstantLigthControlTitle,
                                           SvgName = "SS_Light_ConstantControl",
                                           State = ctrlState,
                                           Shape = IconWidgetShape.Circle
            };

            _clControlCommandIcon = new IconWidgetView
            {
                 ViewModel = _clControlCommandIconViewModel,
                                                 VerticalOptions = LayoutOptions.FillAndExpand,
                                                 HorizontalOptions = LayoutOptions.FillAndExpand,
                                                 TapCmd = 	new Command(_ => ClControlCommandIconTapped())
            };
            commandStackRight.Children.Add(_clControlCommandIcon);
        }

        /// <summary>
        /// Null or empty states are ignored, so the icon keeps its last look. Otherwise "Enabled"
        /// maps to Active, anything else to NotActive, and a redraw is requested.
        /// </summary>
        private void UpdateIconState(string state, IconWidgetViewModel viewModel)
        {
            if (string.IsNullOrEmpty(state))
            {
                return;
            }

            viewModel.State = state.Equals("Enabled") ? IconWidgetState.Active : IconWidgetState.NotActive;
            viewModel.SendRedrawSignal();
        }

        /// <summary>
        /// Sends the opposite of the light's current state: "Off" when it is Active, "On"
        /// otherwise. If the light has no SFE_Cmd_OnOff command, an error is logged instead. The
        /// icon is not changed here; it updates when Callback sees the new state.
        /// </summary>
        private void OnOffCommandIconTapped()
        {
            var realmInstance = ByMeRealmProvider.GetRealm();
            var aux = realmInstance.GetLights().FirstOrDefault(l => l.Idsf == LightItemId);

            if (aux == null)
            {
                realmInstance?.TryDispose();
                return;
            }

            var sendBool = "On";

            if (aux.State == ItemsState.Active)
            {
                sendBool = "Off";
            }

            var cmd = aux?.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
            var gwUid = aux.GatewayUid;

            if (cmd != null)
            {
                ConnectionSetupService.Instance.SendCommand(sendBool, cmd, gwUid);
            }
            else
            {
                LogBroker.Instance.TraceError("No command SFE_Cmd_OnOff found for this Item");
            }

            realmInstance?.TryDispose();
        }

        /// <summary>
        /// Sends "Disabled" when the stored constant-light-control state is exactly "Enabled", and
        /// "Enabled" in every other case, including a missing state.
        /// </summary>
        private void ClControlCommandIconTapped()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var obj = realm.GetLights().FirstOrDefault(l => l.Idsf == LightItemId);

            if (obj == null)
            {
                realm?.TryDispose();
                return;
            }

            var sendBool = "Enabled";
            var postconstCtrlEnabledState = obj?.States?.FirstOrDefault(c => "SFE_State_ConstantLightControl".Equals(c.Sfetype));

            if (postconstCtrlEnabledState?.Value == "Enabled")
            {
                sendBool = "Disabled";
            }

            var cmd = obj?.Commands?.FirstOrDefault(c => "SFE_Cmd_ConstantLightControl".Equals(c.Sfetype));
            var gwUid = obj.GatewayUid;

            if (cmd != null)
            {
                ConnectionSetupService.Instance.SendCommand(sendBool, cmd, gwUid);
            }
            else
            {
                LogBroker.Instance.TraceError("No command SFE_Cmd_ConstantLightControl found for this Item");
            }

            realm?.TryDispose();
        }

        /// <summary>
        /// Raised when the slider is released. It stops the periodic sender, so no further ticks
        /// use the drag value, then schedules the final brightness command.
        /// </summary>
        public void SendIntensityCommandOnValueChanged(object sender, SliderEventArgs e)
        {
            if (_setIntervalForDimmerCommandDisposable != null)
            {
                _setIntervalForDimmerCommandDisposable?.TryDispose();
                _setIntervalForDimmerCommandDisposable = null;
            }

            SendFinalDimmerCommand();
        }

        /// <summary>
        /// Raised while dragging. It stores the latest value, marks the move as local, and starts
        /// the once-a-second sender if none is running.
        /// </summary>
        public void SendIntensityCommandOnValueChanging(object sender, SliderEventArgs e)
        {
            _currentLightValue = (int)e.Value;
            _isMovingByMe = true;
            SetIntervalForDimmerCommand();
        }

        /// <summary>
        /// The non-null subscription guard keeps exactly one timer alive during a drag.
        /// Observable.Interval first fires one second after subscribing, so a drag shorter than
        /// that sends only the final command. Each tick runs the send on a thread-pool task.
        /// </summary>
        private void SetIntervalForDimmerCommand()
        {
            if (_setIntervalForDimmerCommandDisposable != null)
            {
                return;
            }

            // The action sets permission to true before every send, so each tick sends the current
            // value. Setting it here as well lets a send that starts before the first tick go
            // through.
            _permissionToSendCommand = true;
            var sendCommandWithIntervalAction = new Action(() =>
            {
                _permissionToSendCommand = true;
                SendOnTimerTriggered();
            });

            var milliSecTimer = Observable.Interval(TimeSpan.FromMilliseconds(1000));
            _setIntervalForDimmerCommandDisposable = milliSecTimer.Subscribe(_ => { Task.Run(sendCommandWithIntervalAction); });
        }

        /// <summary>
        /// Sends _currentLightValue as a percentage to the light's gateway using its
        /// SFE_Cmd_Brightness command. It opens and disposes its own Realm, and logs and returns if
        /// the light or command is missing.
        /// </summary>
        private void SendOnTimerTriggered()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var obj = realm.GetLights().FirstOrDefault(l => l.Idsf == LightItemId);

            if (obj == null)
            {
                realm?.TryDispose();
                return;
            }

            var cmd = obj?.Commands?.FirstOrDefault(c => "SFE_Cmd_Brightness".Equals(c.Sfetype));

            if (cmd == null)
            {
                LogBroker.Instance.TraceError($"#LIGHT# No command SFE_Cmd_Brightness found for this Item");

                realm?.TryDispose();
                return;
            }

            var gwUid = obj.GatewayUid;

            // Values below 2 are sent as 0. For example, 1 becomes "0%", while 37 stays "37%".
            if (_currentLightValue < 2)
            {
                _currentLightValue = 0;
            }

            var brightness = $"{_currentLightValue.ToString()}%";
            // Caching the sent text means an incoming state within one step of it is treated as
            // equal by EqualForDimmer, so the picker is not reloaded.
            _oldValueDimmer = brightness;

            // Permission is consumed by a send and reset to false. The warning branch runs only if
            // a send starts without a preceding grant.
            if (_permissionToSendCommand)
            {
                LogBroker.Instance.TraceDebug($"#LIGHT# PermissionToSend true, value {_currentLightValue}; sending...");
                ConnectionSetupService.Instance.SendCommand(brightness, cmd, gwUid);
                _permissionToSendCommand = false;
            }
            else
            {
                LogBroker.Instance.TraceWarning("#LIGHT# WARN SendOnTimerTriggered should not print this logToSend");
            }

            realm?.TryDispose();
        }

        /// <summary>
        /// Clears _isMovingByMe two seconds after it is started. The action then disposes its own
        /// subscription, so it fires once. The null guard stops a second release within that window
        /// from starting another timer.
        /// </summary>
        private void SetIsMoving()
        {
            if (_setIsMovingDisposable != null)
            {
                return;
            }

            var setIsMovingAction = new Action(() =>
            {
                _isMovingByMe = false;
                LogBroker.Instance.TraceDebug($"#LIGHT# IsMovingByMe: {_isMovingByMe}");
                _setIsMovingDisposable?.TryDispose();
                _setIsMovingDisposable = null;
            });

            var sub = Observable.Interval(TimeSpan.FromSeconds(2));
            _setIsMovingDisposable = sub.Subscribe(_ => { Task.Run(setIsMovingAction); });
        }

        /// <summary>
        /// Waits 500 ms, then sends the last dragged value and starts the two-second timer that
        /// re-enables remote brightness updates.
        /// </summary>
        private void SendFinalDimmerCommand()
        {
            _permissionToSendFinalCommand = true;

            Task.Run(async () =>
            {
                await Task.Delay(500).ConfigureAwait(true);

                if (!_permissionToSendFinalCommand)
                {
                    return;
                }

                _permissionToSendCommand = true;
                LogBroker.Instance.TraceDebug("LightDimmerDetails: Sending Final Command");
                SendOnTimerTriggered();
                SetIsMoving();
            });
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// Id of the light shown on this screen, matched against Idsf. It must be set before
        /// AddCommand, SetUpWidget or any tap or slider handler runs, or the lookups find nothing.
        /// </summary>
        public int LightItemId;

        private IconWidgetView _onOffCommandIcon;
        private IconWidgetView _clControlCommandIcon;

        private IconWidgetViewModel _onOffCommandIconViewModel;
        private IconWidgetViewModel _clControlCommandIconViewModel;

        /// <summary>
        /// Non-null while the periodic brightness sender is running. It is cleared on slider
        /// release and disposed in Dispose.
        /// </summary>
        private IDisposable _setIntervalForDimmerCommandDisposable;
        private IDisposable _setIsMovingDisposable;

        /// <summary>
        /// Set true by each drag update and cleared only by the SetIsMoving timer.
        /// </summary>
        private bool _isMovingByMe;
        private bool _permissionToSendCommand;
        private bool _permissionToSendFinalCommand;
        
        /// <summary>
        /// Light Value expressed from 0 to 100
        /// </summary>
        private int _currentLightValue;

        /// <summary>
        /// Last state values seen per feature. They are compared in Callback to skip redundant icon
        /// and picker updates.
        /// </summary>
        private string _oldValueOnOff;
        private string _oldValueDimmer;
        private string _oldValueClControl;

        /// <summary>
        /// Opened in the constructor and kept for the lifetime of the view model, because
        /// AddCommand's icon view model holds objects read from it.
        /// </summary>
        private readonly Realm _realmInstance;

        #endregion Fields

        /// <summary>
        /// Releases both icons and their view models, stops any running timers, and closes the
        /// long-lived Realm. Timers are disposed before the Realm.
        /// </summary>
        public void Dispose()
        {
            _onOffCommandIcon?.TryDispose();
            _clControlCommandIcon?.TryDispose();
            _onOffCommandIconViewModel?.TryDispose();
            _clControlCommandIconViewModel?.TryDispose();
            _setIntervalForDimmerCommandDisposable?.TryDispose();
            _setIsMovingDisposable?.TryDispose();
            _realmInstance?.TryDispose();
        }
    }
}
