/*
 * Drives the detail panel for a dimmer automation: it sizes the layout for the current device
 * type, keeps a colour slider picker and an on/off icon in step with a Realm collection of
 * SystemFunctionData, and sends on/off and intensity commands through ConnectionSetupService.
 * AddCommand builds the on/off icon and records the current on/off value. Callback then reacts to
 * Realm notifications and refreshes the icon, the slider and the title. Slider events go through
 * SendIntensityCommandOnValueChanging while dragging and SendIntensityCommandOnValueChanged on
 * release; a 200 ms timer limits how often commands go out. The IsMovingByMe flag, cleared by a 2
 * s timer, stops the echo of our own commands from moving the slider back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Log;
using Realms;
using Widgets.ColorSliderPicker;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.SimpleSlider;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using DeviceType = ByMeLib.DeviceType;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AutomationDetails
{
    public class AutomationDimmerModel : BaseViewModel
    {
        private int _circleFadingShowSideSize;
        private int _colorSliderPickerWidth;
        private int _colorSliderPickerHeight;
        private bool _pickerIsVisible;
        private int _strokeSize;
        private int _widgetTextSize;
        private int _marginBottomText;
        /// <summary>
        /// Gate for the next intensity command. SendIntensityCommand clears it after each send; the
        /// 200 ms timer and the release handler set it again.
        /// </summary>
        private bool _permissionToSendCommand;
        /// <summary>
        /// Title segments with their colours, built by UpdateTitle: the name, then optionally " - "
        /// and the value with a percent sign.
        /// </summary>
        private List<(string, Color)> _formattedText;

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

        /// <summary>
        /// Declared with new, so it hides the base member; bindings and callers typed as
        /// AutomationDimmerModel see this list.
        /// </summary>
        public new List<(string, Color)> FormattedText
        {
            get => _formattedText;
            set => SetProperty(ref _formattedText, value);
        }

        /// <summary>
        /// Declared with new rather than override, so the device-specific sizing only runs when
        /// called through an AutomationDimmerModel reference. The base sizing runs first, then each
        /// case overwrites the values it cares about.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);

            switch (Constants.UIMeasure.DeviceType)
            {
                // For example, with width 1000 and height 800 on mts7: Margin 21, HeaderHeight
                // 100, ColorSliderPickerHeight 449 (truncated from 449.6), ColorSliderPickerWidth
                // 42.
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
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
                    break;

                case DeviceType.tablet4_3:
                    MarginGridDetails = (int)(width * 0.086);
                    MarginRightGridDetails = (int)(width * 0.061);
                    ColorSliderPickerWidth = (int)(width * 0.053);
                    ColorSliderPickerHeight = (int)(height * 0.585);
                    WidgetTextSize = (int)(height * 0.037);
                    FooterHeight = (int)(height * 0.1);
                    StrokeSize = 5;
                    break;

                case DeviceType.tablet16_9:
                    MarginGridDetails = (int)(width * 0.074);
                    MarginRightGridDetails = (int)(width * 0.055);
                    ColorSliderPickerWidth = (int)(width * 0.0425);
                    ColorSliderPickerHeight = (int)(height * 0.601);
                    StrokeSize = 5;
                    WidgetTextSize = (int)(height * 0.037);
                    FooterHeight = (int)(height * 0.1);
                    break;

                // The mobile case does not assign StrokeSize, so it keeps whatever value it
                // already had (0 unless set elsewhere).
                case DeviceType.mobile:
                    ColorSliderPickerWidth = (int)(width * 0.1);
                    ColorSliderPickerHeight = (int)(height * 0.4);
                    WidgetTextSize = (int)(height * 0.027);
                    FooterHeight = (int)(height * 0.1);
                    break;

                default:
                    ColorSliderPickerWidth = (int)(width * 0.05);
                    ColorSliderPickerHeight = (int)(height * 0.6);
                    WidgetTextSize = (int)(height * 0.037);
                    FooterHeight = (int)(height * 0.15);
                    StrokeSize = 5;
                    break;
            }

            MarginBottomText = (int)(height * 0.055);
            CircleFadingShowSideSize = (int)(width * 0.24);
            // The picker is only shown once it has real dimensions.
            PickerIsVisible = true;
        }

        public SystemFunctionData ActuatorItem { get; set; }
        public IconWidgetView OnOffCommandIcon { get; set; }
        public IconWidgetViewModel OnOffCommandIconViewModel { get; set; }

        public IDisposable SetIntervalForDimmerCommandDisposable { get; set; }
        public IDisposable SetIsMovingDisposable { get; set; }
        public bool IsMovingByMe { get; set; }

        /// <summary>
        /// Last on/off and dimmer values seen or sent. They are compared against incoming Realm
        /// values to tell real changes from repeats. They start empty, so the first dimmer change
        /// always counts as different.
        /// </summary>
        private string _oldValueOnOff = "";
        private string _oldValueDimmer = "";

        /// <summary>
        /// Realm notification handler. The picker is passed in because this model holds no
        /// reference to the view.
        /// </summary>
        public void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error,
            ColorSliderPicker.ColorSliderPicker picker)
        {
            if (error != null)
            {
                LogBroker.Instance.TraceError(error.Message);
                return;
            }

            // First time after subscription: update title FormattedText
            // Other times: this method is triggered by database change
            if (changes == null)
            {
                UpdateTitle();
            }
            else
            {
                // The on/off state is read from ActuatorItem, not sender[i]. The icon is refreshed
                // only when that value differs from the last recorded one, so repeated
                // notifications with the same state do nothing.
                foreach (var i in changes.ModifiedIndices)
                {
                    // Update widget if only OnOff changes (without starting the animation loop (RotateDimmerWidgetLoop))
                    var onOffState = ActuatorItem?.States.FirstOrDefault(s => "SFE_State_OnOff".Equals(s.Sfetype));
                    if (OnOffCommandIcon != null && onOffState != null && _oldValueOnOff != onOffState.Value)
                    {
                        OnOffCommandIcon.ViewModel.Update(sender[i]);
                        _oldValueOnOff = onOffState.Value;
                    }

                    // Update widget if only value changes by another client (in any case or by command to another client) or in the case of first subscription and do not start 
                    // the animation loop (RotateDimmerWidgetLoop) if I change with the slider (both by myself and by command to the same client)
                    if (!IsMovingByMe)
                    {
                        var updatedValueState =
                            ActuatorItem?.States?.FirstOrDefault(s => "SFE_State_Value".Equals(s.Sfetype));
                        if (updatedValueState != null &&
                            !EqualForDimmer(_oldValueDimmer, updatedValueState.Value))
                        {
                            SetUpWidget(picker);
                        }
                    }
                }

                UpdateTitle();
            }
        }

        /// <summary>
        /// Compares the first run of digits in each string and treats values within 1 as equal. For
        /// example, "45%" vs "46" gives 45 and 46, a difference of 1, so they are equal and the
        /// slider is not moved. If either string has no digits the result is false, so the widget
        /// is refreshed.
        /// </summary>
        private bool EqualForDimmer(string oldValueDimmer, string newValueDimmer)
        {
            var lastResult = Regex.Match(oldValueDimmer, @"\d+").Value;
            var nowResult = Regex.Match(newValueDimmer, @"\d+").Value;
            if (nowResult != "" && lastResult != "")
            {
                
                var p = int.Parse(lastResult);
                var n = int.Parse(nowResult);
                if (p>n)
                {
                    return p-n<2;
                }
                else
                {
                    return n-p<2;
                }
            }
            return false;
        }

        /// <summary>
        /// Pushes the stored dimmer value into the picker. A value of "unknown", in any letter
        /// case, is ignored.
        /// </summary>
        public void SetUpWidget(ColorSliderPicker.ColorSliderPicker picker)
        {
            var updatedValueState = ActuatorItem?.States?.FirstOrDefault(ls => "SFE_State_Value".Equals(ls.Sfetype));
            if (updatedValueState != null && !updatedValueState.Value.ToLower().Equals("unknown"))
            {
                string updatedValue = updatedValueState.Value;
                // The raw string is recorded before parsing, so EqualForDimmer and UpdateTitle see
                // it even when it has no digits and the picker is left unchanged.
                _oldValueDimmer = updatedValue;
                var result = Regex.Match(updatedValue, @"\d+").Value;
                if (!result.Equals(""))
                {
                    // The picker is a UI element, so SetValue is marshalled to the main thread
                    // because the caller's thread is not known.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        picker.SetValue(double.Parse(result));
                    });
                }
            }
        }

        /// <summary>
        /// Requires ActuatorItem to be set. The on/off value is recorded first so the next Callback
        /// only refreshes the icon if that state really changes.
        /// </summary>
        public void AddCommand(StackLayout commandStackLeft, StackLayout commandStackRight)
        {
            var onOffState = ActuatorItem?.States.FirstOrDefault(c => "SFE_State_OnOff".Equals(c.Sfetype));
            if (onOffState != null)
            {
                _oldValueOnOff = onOffState.Value;
            }

            OnOffCommandIconViewModel = IconWidgetConverter.FromISystemFunction(ActuatorItem);
            OnOffCommandIconViewModel.IsOnOffCommand = true;
            OnOffCommandIcon = new IconWidgetView
            {
                ViewModel = OnOffCommandIconViewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TapCmd = new Command(_ => { OnOffCommandIconTapped(); })
            };
            
            commandStackLeft.Children.Add(OnOffCommandIcon);
        }

        /// <summary>
        /// Toggles the item: an Active item is sent "Off", and anything else is sent "On". The
        /// current state is read from ActuatorItem.State, not from the on/off state entry.
        /// </summary>
        private void OnOffCommandIconTapped()
        {
            var command = "On";
            if (ActuatorItem.State == Constants.ItemsState.Active)
            {
                command = "Off";
            }

            var onOffActionCommand = ActuatorItem?.Commands.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
            var gwUid = ActuatorItem.GatewayUid;
            if (onOffActionCommand != null)
            {
                ConnectionSetupService.Instance.SendCommand(command, onOffActionCommand, gwUid);
            }
            else
            {
                LogBroker.Instance.TraceError("No command SFE_Cmd_OnOff found for this Item");
            }
        }

        /// <summary>
        /// Release handler. Permission is forced on so the final position is always sent, even if
        /// the 200 ms window has not elapsed. The 200 ms timer is then disposed, so the next drag
        /// starts a new one.
        /// </summary>
        public void SendIntensityCommandOnValueChanged(object sender, SliderEventArgs e)
        {
            // Var sending valid commands
            _permissionToSendCommand = true;
            
            SendIntensityCommand(e);
            SetIsMoving();

            if (SetIntervalForDimmerCommandDisposable != null)
            {
                SetIntervalForDimmerCommandDisposable.TryDispose();
                SetIntervalForDimmerCommandDisposable = null;
            }
        }

        /// <summary>
        /// Drag handler. The first call starts the timer, which grants permission at once, so the
        /// first value goes out immediately. Later values are sent at most once per 200 ms tick;
        /// values in between are logged and dropped.
        /// </summary>
        public void SendIntensityCommandOnValueChanging(object sender, SliderEventArgs e)
        {
            SetIntervalForDimmerCommand();
            SendIntensityCommand(e);
        }

        private void SendIntensityCommand(SliderEventArgs eventArgs)
        {
            var valueActionCommand = ActuatorItem?.Commands.FirstOrDefault(c => "SFE_Cmd_Value".Equals(c.Sfetype));
            if (valueActionCommand != null)
            {
                var gwUid = ActuatorItem.GatewayUid;

                // The cast truncates, and anything below 2 becomes 0. For example, 1.7 becomes 1,
                // then 0; 45.9 becomes 45.
                var newValue = (int)eventArgs.Value;
                if (newValue < 2)
                {
                    newValue = 0;
                }

                var value = newValue.ToString();
                // The title follows the slider even when the command itself is held back by the
                // gate below.
                _oldValueDimmer = value;
                UpdateTitle();

                // Set before sending so Callback ignores the gateway echo of this value.
                IsMovingByMe = true;
                LogBroker.Instance.TraceDebug("IsMovingByMe: " + IsMovingByMe);

                if (_permissionToSendCommand)
                {
                    LogBroker.Instance.TraceDebug("AutomationDimmerDetail: Send command");
                    ConnectionSetupService.Instance.SendCommand(value, valueActionCommand, gwUid);
                    _permissionToSendCommand = false;
                }
                else
                {
                    LogBroker.Instance.TraceWarning("AutomationDimmerDetail: PermissionToSendCommand = false");
                }  
            }
            else
            {
                LogBroker.Instance.TraceError("No command SFE_Cmd_Value found for this Item");
            }
        }

        /// <summary>
        /// Starts a 2 s timer only if none is pending. On its first tick it clears IsMovingByMe and
        /// disposes itself. A second release within that window does not restart the timer, so the
        /// flag clears 2 s after the first release.
        /// </summary>
        private void SetIsMoving()
        {
            if (SetIsMovingDisposable == null)
            {
                Action setIsMovingAction = () =>
                {
                    IsMovingByMe = false;
                    LogBroker.Instance.TraceDebug("IsMovingByMe: " + IsMovingByMe);

                    SetIsMovingDisposable.TryDispose();
                    SetIsMovingDisposable = null;
                };

                var setIsMovingObservable = Observable.Interval(TimeSpan.FromSeconds(2));
                SetIsMovingDisposable = setIsMovingObservable.Subscribe(_ => { Task.Run(setIsMovingAction); });
            }
        }

        /// <summary>
        /// The timer keeps re-granting permission every 200 ms for as long as its subscription
        /// lives. The subscription is only disposed in the release handler.
        /// </summary>
        private void SetIntervalForDimmerCommand()
        {
            if (SetIntervalForDimmerCommandDisposable == null)
            {
                _permissionToSendCommand = true;

                Action sendCommandWithIntervalAction = () =>
                {
                    // Minimum time to wait between a value and another inside the same timer of 200 ms
                    _permissionToSendCommand = true;
                    LogBroker.Instance.TraceDebug("AutomationDimmerDetail: PermissionToSendCommand = true");
                };

                var setIntervalForDimmerCommandObservable = Observable.Interval(TimeSpan.FromMilliseconds(200));
                SetIntervalForDimmerCommandDisposable =
                    setIntervalForDimmerCommandObservable.Subscribe(_ =>
                    {
                        new Task(sendCommandWithIntervalAction).Start();
                    });
            }
        }

        /// <summary>
        /// The value is appended only when the item is Active and a dimmer value is known. For
        /// example, a name "Kitchen" with value "60" gives "Kitchen", " - ", "60%" in yellow.
        /// </summary>
        public void UpdateTitle()
        {
            var description = new List<(string, Color)>();

            description.Add((ActuatorItem?.TryGetLocalizedName() ?? AppResources.ActuatorDetailsDefaultTitle,
                Color.White));

            if (ActuatorItem?.State == Constants.ItemsState.Active && !string.IsNullOrWhiteSpace(_oldValueDimmer))
            {
                description.Add((" - ", Color.White));
                description.Add(
                    (_oldValueDimmer + "%", Color.Yellow));
            }

            // A multi-segment title is always reassigned. A name-only title is assigned only when
            // the segment count differs, so one single-segment title does not replace another.
            if (description.Count > 1 || FormattedText?.Count != description.Count)
            {
                FormattedText = description;
            }
        }
    }
}
