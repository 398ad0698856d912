/*
 * Turns taps and slider moves on the climate zone page into device commands, and redraws the page
 * from the climate object's current states. Each handler looks up a command on _climaData by its
 * Sfetype string and sends it with a value string through ConnectionSetupService, addressed to the
 * object's GatewayUid. Slider handlers push their work through _sendCommandHandler and a delayed
 * TaskExtension.Schedule callback instead of sending at once. ClimaCallBack reacts to Realm change
 * notifications by rebuilding components and calling UpdateValues. UpdateValues fills the title,
 * labels, icons and both sliders; the _isChangingSliderTemp flag stops it from moving the
 * temperature slider while the user is still adjusting it.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Interfaces;
using Comm.Common;
using Comm.Log;
using System;
using System.Linq;
using ByMeLib.Connections;
using Realms;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using ByMeLib.Resx;
using Widgets.SimpleSlider;
using Xamarin.Forms;
using System.Globalization;

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage : ByMeContentPage
    {

        #region Handlers

        void MinusFanButton_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // In 3V mode the fan has three discrete steps, V1, V2 and V3, drawn on the slider at
            // 33, 66 and 100. Minus moves one step down, so V1 has no case and does nothing.
            if (_fanSpeedSlider.Is3V)
            {
                var fanSpeed3VCmd = _climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_FanSpeed3V");
                switch (_fanSpeed3V?.Value)
                {
                    case "V2":
                        // The slider is moved before the command is sent, so it shows the new step
                        // even when the FanSpeed3V command is missing.
                        _fanSpeedSlider.SetValue(33);
                        if (fanSpeed3VCmd != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("V1", fanSpeed3VCmd,
                                _climaData?.GatewayUid);
                        }

                        break;
                    case "V3":
                        _fanSpeedSlider.SetValue(66);
                        if (fanSpeed3VCmd != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("V2", fanSpeed3VCmd,
                                _climaData?.GatewayUid);
                        }

                        break;
                }
            }
            else if (_fanSpeedSlider.Is4V || _isLg || _isDaikin)
            {
                if (_climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_FanSpeedStep") is { } decreaseCommand)
                {
                    ConnectionSetupService.Instance.SendCommand("Decrease", decreaseCommand,
                        _climaData?.GatewayUid);
                }
            }
        }

        void PlusFanButton_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // Mirrors the minus handler: V1 goes to V2 at 66 and V2 goes to V3 at 100. V3 has no
            // case, so a plus press at top speed is ignored.
            if (_fanSpeedSlider.Is3V)
            {
                var fanSpeed3VCmd = _climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_FanSpeed3V");
                switch (_fanSpeed3V?.Value)
                {
                    case "V1":
                        _fanSpeedSlider.SetValue(66);
                        if (fanSpeed3VCmd != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("V2", fanSpeed3VCmd,
                                _climaData?.GatewayUid);
                        }

                        break;
                    case "V2":
                        _fanSpeedSlider.SetValue(100);
                        if (fanSpeed3VCmd != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("V3", fanSpeed3VCmd,
                                _climaData?.GatewayUid);
                        }

                        break;
                }
            }
            else if (_fanSpeedSlider.Is4V || _isLg || _isDaikin)
            {
                // Step-based fans get a relative "Increase" on the FanSpeedStep command rather
                // than a target speed.
                if (_climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_FanSpeedStep") is { } increaseCommand)
                {
                    ConnectionSetupService.Instance.SendCommand("Increase", increaseCommand,
                        _climaData?.GatewayUid);
                }
            }
        }

        void AutoFanButton_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // Both auto buttons and the slider's automatic flag are flipped locally before the
            // command goes out. The value sent is read back from _autoFanButton, so that button
            // decides between "Automatic" and "Manual".
            _autoFanButton.IsActive = !_autoFanButton.IsActive;
            _autoFanButtonPortrait.IsActive = !_autoFanButtonPortrait.IsActive;
            _fanSpeedSlider.IsAutomatic = !_fanSpeedSlider.IsAutomatic;

            if (_climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_FanMode") is { } toggleCommand)
            {
                ConnectionSetupService.Instance.SendCommand(_autoFanButton.IsActive ? "Automatic" : "Manual", toggleCommand,
                    _climaData?.GatewayUid);
            }
        }

        void OnOffButton_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // The button is toggled first, and the send below reads the new state, so a press that
            // turns the button active sends the "on" value.
            _onOffButton.IsActive = !_onOffButton.IsActive;

            if (!DeviceInfoMobile.IsIOS)
                DependencyService.Get<ISound>().KeyboardClick();

            // Mitsubishi, Daikin and LG units have a dedicated OnOff command. Other zones switch
            // by sending a value on one of the HVAC mode commands.
            if (_isMitsubishi || _isDaikin || _isLg)
                SendOnOffCommand(_onOffButton.IsActive);
            else
            {
                // Chooses the command Sfetype. A "Dead zone" change-over always uses
                // HVACModeDeadZone, and a regulator otherwise uses HVACModeControl. Only the
                // remaining zones use plain HVACMode, which is the one SendHvacModeCommand may
                // switch to the centralized modality values.
                var commandName = _changeOverMode?.Value == "Dead zone"
                    ? "SFE_Cmd_HVACModeDeadZone"
                    : _isClimaRegulator ? "SFE_Cmd_HVACModeControl" : "SFE_Cmd_HVACMode";

                SendHvacModeCommand(commandName);
            }
        }

        void EditButton_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // Mitsubishi, Daikin and LG open the modality page; every other zone opens the timed
            // manual duration editor for the same Uid.
            if (_isMitsubishi || _isDaikin || _isLg)
                Navigation.TryPushAsync(new MitsubishiModality(_climaData.Uid));
            else
                Navigation.TryPushAsync(new TimedManualDuration.View.TimedManualDuration(_climaData.Uid));
        }

        void ChangePosition_Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            // LG is checked first, so an object flagged as both LG and Daikin opens LgSlat. A
            // Daikin that is not of Sstype SS_Clima_Daikin falls through to MitsubishiSlat, which
            // gets _isDaikin as true.
            if (_isLg)
            {
                Navigation.TryPushAsync(new LgSlat(_climaData.Uid));
            }
            else if (_isDaikin && _climaData.Sstype == "SS_Clima_Daikin")
            {
                Navigation.TryPushAsync(new DaikinSlat(_climaData.Uid));
            }
            else
            {
                Navigation.TryPushAsync(new MitsubishiSlat(_climaData.Uid, _isDaikin));
            }
        }

        void TemperatureSlider_Changed(object sender, SliderEventArgs e)
        {
            // Raising _isChangingSliderTemp makes CheckAndSetSliderTempByChangeStatus skip the
            // temperature slider, so incoming state updates do not pull it back while the user
            // drags.
            EndEnableTimer();
            LogBroker.Instance.TraceDebug("[ClimaZonePage] [TemperatureSlider] _isChangingSliderTemp = true", newLine: true, preText: false);
            _isChangingSliderTemp = true;
            _sendCommandHandler.OnNext(() =>
            {
                try
                {
                    if (!_isClimaRegulator)
                    {
                        // Non-regulator zones echo the value being dragged into the duration
                        // label, followed by the temperature unit. UpdateValues later writes the
                        // working period back into the same label.
                        _durationLabel.Text = string.Format("{0} {1}", _temperatureSlider.GetShowedSliderValue(),
                            ByMeLib.Extension.ExtensionHelper.GetUnitMeasureConvertedTemperature());
                    }

                    // Regulators use their own delay constant. The command is sent only once this
                    // many milliseconds have passed after the slider event.
                    var period = _isClimaRegulator
                        ? CONST.SLIDER_TEMPERATURE_TIME_CHANGE_COMMAND_REGULATOR
                        : CONST.SLIDER_TEMPERATURE_TIME_CHANGE_COMMAND;
                    TaskExtension.Schedule((o) =>
                    {
                        try
                        {
                            // Clamps a negative slider value to 0 before comparing it with the
                            // current set point.
                            if (_temperatureSlider.Value < 0)
                            {
                                _temperatureSlider.Value = 0;
                            }

                            // Sends only when the shown value, rounded to one decimal, differs
                            // from the last set point. For example, a set point of 21.0 with a
                            // shown 21.04 rounds to 21.0, so nothing is sent. In both branches the
                            // flag is cleared, so later state updates can drive the slider again.
                            if (_currTempSetPoint != Math.Round(_temperatureSlider.GetShowedValue(), 1))
                            {
                                LogBroker.Instance.TraceDebug("[ClimaZonePage] [TemperatureSlider] SendCommand", newLine: true, preText: false);
                                TemperatureSlider_Changed();
                                _isChangingSliderTemp = false;
                            }
                            else
                            {
                                _isChangingSliderTemp = false;
                            }

                            EndEnableTimer();
                        }
                        catch (Exception ex)
                        {
                            Utils.TraceException(ex);
                        }
                    }, TimeSpan.FromMilliseconds(period));
                }
                catch (Exception ex)
                {
                    Utils.TraceException(ex);
                }
            });
        }

        void FanSpeedSlider_Changed(object sender, SliderEventArgs e)
        {
            // Only the continuous fan slider sends from here. Automatic, 3V and 4V fans are driven
            // by the plus, minus and auto buttons instead.
            if (!_fanSpeedSlider.IsAutomatic && !_fanSpeedSlider.Is3V && !_fanSpeedSlider.Is4V)
            {
                _sendCommandHandler.OnNext(() =>
                {
                    try
                    {
                        TaskExtension.Schedule((o) =>
                        {
                            // If the user is still scrolling when the delay ends, the callback
                            // returns without sending.
                            if (_fanSpeedSlider.IsScrolling)
                                return;

                            FanSpeedSlider_Changed();
                        }, TimeSpan.FromMilliseconds(CONST.SLIDER_FAN_SPEED_TIME_CHANGE_COMMAND));
                    }
                    catch (Exception ex)
                    {
                        Utils.TraceException(ex);
                    }
                });
            }
        }
        #endregion

        #region Subscribers

        private void ClimaCallBack(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
        {
            // A notification that carries an error is ignored, and the page keeps its current
            // values.
            if (error != null)
                return;

            // With Realm, the first notification of a subscription has a null ChangeSet, so this
            // branch is the initial fill. If UpdateValues throws, the components are rebuilt and
            // the update is tried once more; an exception from that retry is not caught here. The
            // dark overlay is hidden afterwards.
            if (changes == null)
            {
                try
                {
                    UpdateValues();
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                    InitClimaComponents();
                    UpdateValues();
                }

                _topDarkWindow.IsVisible = false;
            }
            else
            {
                // Any real change rebuilds the components first, because the state fields read by
                // UpdateValues come from InitClimaComponents.
                InitClimaComponents();
                // Records the last valid HVAC mode that is not "Timed manual", so that temporary
                // mode does not overwrite it.
                if (_hvacMode != null && _hvacMode.IsValid && _hvacMode.Value != "Timed manual")
                {
                    _isFirstHvacModeValue = _hvacMode.Value;
                }

                if (_climaData != null)
                {
                    try
                    {
                        UpdateValues();
                    }                   
                    catch (Exception e)
                    {
                        Utils.TraceException(e);
                    }
                
                    // Lays the page out again with the stored size, since a change can alter which
                    // controls are shown.
                    SetLayout(_width, _height);
                }
            }
        }

        #endregion

        #region Private Methods

        private void SendOnOffCommand(bool isActive)
        {
            // Does nothing when the object has no OnOff command. Otherwise it sends "On" for true
            // and "Off" for false.
            if (_climaData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_OnOff") is { } command)
            {
                var toggle = isActive ? "On" : "Off";
                ConnectionSetupService.Instance.SendCommand(toggle, command,
                    _climaData?.GatewayUid);
            }
        }

        void SendHvacModeCommand(string climaCommand)
        {
            string climaController;
            // The centralized on and off values apply only when centralized clima is allowed for
            // this object and the command is plain HVACMode. The DeadZone and Control commands
            // always use _onModality and _offModality.
            if (ClimaHelper.IsCentralizedClimaAllowed(_climaData) && climaCommand == "SFE_Cmd_HVACMode")
                climaController = _onOffButton.IsActive ? _onModalityCentralized : _offModalityCentralized;
            else
                climaController = _onOffButton.IsActive ? _onModality : _offModality;

            if (_climaData?.Commands?.FirstOrDefault(s => s.Sfetype == climaCommand) is { } onCommand)
            {
                ConnectionSetupService.Instance.SendCommand(climaController, onCommand,
                    _climaData?.GatewayUid);
            }
        }

        void UpdateValues()
        {
            string title;
            if (_isClimaRegulator)
            {
                var temperatureConverted = (_temperatureSf?.Value).GetConvertedTemperature();
                title = string.Format(AppResources.ClimaControlTitle, $"\u202A{temperatureConverted}\u202C");
            }
            else
            {
                // The null-forgiving operator relies on _climaData being set whenever the zone is
                // not a regulator.
                var climaObjectName = _climaData!.TryGetLocalizedName();
                if (_isDaikin && _climaData.Sstype == "SS_Clima_Daikin")
                {
                    title = climaObjectName ?? string.Empty;
                }
                else
                {
                    var text = _isMitsubishi ? AppResources.ClimaMitsubishiTitle : AppResources.ClimaZoneTitle;
                    // Names longer than 26 characters are wrapped before the colon is added. A
                    // null name leaves the name part empty, so the title shows just the
                    // temperature in the format.
                    var climaZoneNameFormatted = climaObjectName?.Length > 26 ? $"{StringUtils.WrapTextIfNecessary(climaObjectName, 26)} :" :
                        climaObjectName != null ? $"{climaObjectName}:" : string.Empty;
                    var temperatureConverted = (_temperatureSf?.Value).GetConvertedTemperature();
                    title = string.Format(text, climaZoneNameFormatted, $"\u202A{temperatureConverted}\u202C");
                }
            }

            _topBar.Title = title;
            _titleLabel.Text = Colors.HtmlWhiteFont(title);

            if (!_isClimaRegulator)
            {
                string workingPeriod;
                try
                {
                    // _timedManualSf holds minutes. Values of 120 or more are shown in hours: 150
                    // becomes "2.5" hours and 90 stays "90" minutes. If the conversion throws, for
                    // example on text that is not a number, the catch below shows 30 minutes.
                    var period = Convert.ToDouble(_timedManualSf?.Value);

                    workingPeriod = period >= 120
                        ? $"{(period / 60).ToString(CultureInfo.CurrentCulture)} {AppResources.HoursUnitMeasure}"
                        : $"{period.ToString(CultureInfo.CurrentCulture)} {AppResources.MinutesUnitMeasure}";
                }
                catch
                {
                    workingPeriod = "30 " + AppResources.MinutesUnitMeasure;
                }

                _durationLabel.Text = workingPeriod;
            }
            else
            {
                _temperatureLabel.Text = string.Format(AppResources.ClimaControlExtTemperature, (_extTempSf?.Value).GetConvertedTemperature());
                // The working-mode icon has only two states: "Modulating" selects the mod icon,
                // and any other value, null included, selects the fixed icon.
                _workingModeButton.IconCategory = _workingMode?.Value == "Modulating"
                        ? "SFE_State_WorkingMode_mod"
                        : "SFE_State_WorkingMode_fix";
            }

            if (_isMitsubishi || _isDaikin || _isLg)
            {
                // The mode label and icon come from the HVAC mode state only when that state is
                // enabled. An unknown mode clears both, and a disabled state clears only the
                // label, so the icon keeps its last value.
                if (_isHVACModeStateEnabled)
                {
                    switch (_hvacMode?.Value)
                    {
                        case "Heat":
                            _modeLabel.Text = AppResources.Heat;
                            _overModeButton.IconCategory = "SFE_Cmd_ChangeHEATING";
                            break;
                        case "Auto":
                            _modeLabel.Text = AppResources.Auto;
                            _overModeButton.IconCategory = "SS_Clima_General_FanMode_State";
                            break;
                        case "Cool":
                            _modeLabel.Text = AppResources.Cool;
                            _overModeButton.IconCategory = "SFE_Cmd_ChangeCOOLING";
                            break;
                        case "Fan":
                            _modeLabel.Text = AppResources.Fan;
                            _overModeButton.IconCategory = "SFE_Cmd_FAN";
                            break;
                        case "Dry":
                            _modeLabel.Text = AppResources.Dry;
                            _overModeButton.IconCategory = "SS_Sensor_Humidity_read";
                            break;
                        default:
                            _modeLabel.Text = "";
                            _overModeButton.IconCategory = "";
                            break;
                    }
                }
                else
                {
                    _modeLabel.Text = "";
                }

                // An "Error" state shows the alarm icon and the error code in red. Any other value
                // removes the icon and empties the error label.
                if (_error?.Value == "Error")
                {
                    _outStatusButton.IconCategory = _error?.Value == "Error" ? "SS_notsys_anom" : null;
                    _outStatusButton.IconColor = UIHelper.IconAlarmRed;
                    _errorLabel.Text = _errorCode?.Value;
                    _errorLabel.TextColor = UIHelper.IconAlarmRed;
                }
                else
                {
                    _outStatusButton.IconCategory = null;
                    _errorLabel.Text = string.Empty;
                }
            }
            else
            {
                // The change-over icon defaults to cooling: any value other than "Heating" or
                // "Dead zone", null included, shows COOLING.
                _overModeButton.IconCategory =
                    _changeOverMode?.Value == "Heating" ? "SFE_Cmd_ChangeHEATING" :
                    _changeOverMode?.Value == "Dead zone" ? "SFE_Cmd_ChangeDEADZONE" :
                    "SFE_Cmd_ChangeCOOLING";

                // When the output is "Off", the icon follows the change-over mode. Otherwise
                // "Heat" and "Heat + Boost" show heating and every other status shows cooling. The
                // color is yellow for any status other than "Off", so the off state is grey.
                _outStatusButton.IconCategory =
                    _outStatusMode?.Value == "Off" ?
                        _changeOverMode?.Value == "Heating" ? "SFE_Cmd_HVACMstatusHEATING" : "SFE_Cmd_HVACMstatusCOOLING"
                        : _outStatusMode?.Value == "Heat" || _outStatusMode?.Value == "Heat + Boost" ? "SFE_Cmd_HVACMstatusHEATING" : "SFE_Cmd_HVACMstatusCOOLING";

                _outStatusButton.IconColor = _outStatusMode?.Value != "Off" ? UIHelper.Yellow : UIHelper.IconGrayBackground;
            }

            // Runs after the labels are set and leaves the temperature slider alone while a drag
            // is still pending.
            CheckAndSetSliderTempByChangeStatus();

            // 3V state uses the same 33/66/100 positions as the plus and minus buttons. An unknown
            // value leaves the slider where it was.
            if (_isFanSpeed3VStateEnabled)
            {
                switch (_fanSpeed3V?.Value)
                {
                    case "V1":
                        _fanSpeedSlider.SetValue(33);
                        break;
                    case "V2":
                        _fanSpeedSlider.SetValue(66);
                        break;
                    case "V3":
                        _fanSpeedSlider.SetValue(100);
                        break;
                }

                _fanSpeedSlider.InvalidateSurface();
            }
            else if (_isFanSpeedStateEnabled)
            {
                if (_fanSpeed?.Value != null)
                {
                    // Mitsubishi has four manual speeds at 25, 50, 75 and 100. "Auto" also puts
                    // the slider at 100 but sets Is4VAuto so it is drawn as automatic. Unknown
                    // values reset it to 0.
                    if (_isMitsubishi)
                    {
                        switch (_fanSpeed?.Value)
                        {
                            case "Low":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(25);
                                break;
                            case "Md1":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(50);
                                break;
                            case "Md2":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(75);
                                break;
                            case "High":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(100);
                                break;
                            case "Auto":
                                _fanSpeedSlider.Is4VAuto = true;
                                _fanSpeedSlider.SetValue(100);
                                break;
                            default:
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(0);
                                break;
                        }
                    }
                    else if (_isDaikin && _climaData.Sstype == "SS_Clima_Daikin")
                    {
                        // SS_Clima_Daikin has five manual speeds spaced by 20, adding Md3 at 80.
                        // "Auto" is at 100 with Is4VAuto set, as for Mitsubishi.
                        switch (_fanSpeed?.Value)
                        {
                            case "Low":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(20);
                                break;
                            case "Md1":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(40);
                                break;
                            case "Md2":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(60);
                                break;
                            case "Md3":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(80);
                                break;
                            case "High":
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(100);
                                break;
                            case "Auto":
                                _fanSpeedSlider.Is4VAuto = true;
                                _fanSpeedSlider.SetValue(100);
                                break;
                            default:
                                _fanSpeedSlider.Is4VAuto = false;
                                _fanSpeedSlider.SetValue(0);
                                break;
                        }
                    }
                    else
                    {
                        // Other fans report a number. If TryParse fails, value stays 0, so text
                        // that is not a number moves the slider to 0.
                        double.TryParse(_fanSpeed?.Value, out var value);
                        _fanSpeedSlider.SetValue(value);
                        _fanSpeedSlider.InvalidateSurface();
                    }
                }
            }
        }

        private void CheckAndSetSliderTempByChangeStatus()
        {
            LogBroker.Instance.TraceDebug($"[ClimaZonePage] [CheckAndSetSliderTempByChangeStatus] _isChangingSliderTemp? {_isChangingSliderTemp}");
            if (!_isChangingSliderTemp)
            {
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [CheckAndSetSliderTempByChangeStatus] _setPointSf {_setPointSf?.Value ?? "null"} | isNullOrEmpty? {string.IsNullOrEmpty(_setPointSf?.Value)}");
                if (!string.IsNullOrEmpty(_setPointSf?.Value))
                {
                    // The set point is parsed with the invariant culture, so "21.5" reads the same
                    // whatever the device locale. A failed parse yields 0.
                    double.TryParse(_setPointSf?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var setPointSfParsed);

                    LogBroker.Instance.TraceDebug($"[ClimaZonePage] [CheckAndSetSliderTempByChangeStatus] setPointSfParsed {setPointSfParsed}");
                    // Mitsubishi, Daikin and LG drop the fraction, so 22.7 becomes 22. The stored
                    // _currTempSetPoint is what TemperatureSlider_Changed compares against before
                    // it sends.
                    _currTempSetPoint = _isMitsubishi || _isDaikin || _isLg
                        ? Math.Truncate(setPointSfParsed)
                        : setPointSfParsed;

                    _temperatureSlider.SetValue(_currTempSetPoint);
                }
                else
                {
                    // An empty or missing set point moves the slider to 0.
                    _temperatureSlider.SetValue(0);
                }

                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [CheckAndSetSliderTempByChangeStatus] Temp Slider {_temperatureSlider.GetShowedValue()}");
                _temperatureSlider.InvalidateSurface();
            }
        }

        private void CheckModeIsAutoAndChangeToTimedManual()
        {
            // Opens its own Realm instance and reads the object again by _climaUid, rather than
            // using the page's _climaData, and disposes that instance at the end.
            var temp = ByMeRealmProvider.GetRealm();
            var climaData = Queries.GetClimaByUid(temp, _climaUid);
            var state = climaData.States.FirstOrDefault(s => "SFE_State_HVACMode".Equals(s.Sfetype));
            // Only an object whose HVAC mode state is "Auto" and that has an HVACMode command gets
            // "Timed manual". Any other mode is left as it is.
            if (state != null && "Auto".Equals(state.Value) &&
                climaData.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_HVACMode") is { } command)
            {
                ConnectionSetupService.Instance.SendCommand("Timed manual", command, climaData.GatewayUid);
            }

            temp.TryDispose();
        }

        #endregion

        #region Public Methods
        
        public override void Dispose()
        {
            // Each subscription and handler is disposed and cleared. _realmSub and the page's
            // _realm come last, so nothing is still subscribed to the realm when it is disposed.
            _climaSubscription.TryDispose();
            _climaSubscription = null;
            
            _sendCommandHandler.TryDispose();
            _sendCommandHandler = null;

            _disableDelayDisposable.TryDispose();
            _disableDelayDisposable = null;

            _sliderButtonHandlerSub.TryDispose();
            _sliderButtonHandlerSub = null;

            _sliderButtonHandler.TryDispose();

            _realmSub.TryDispose();
            _realmSub = null;
            _realm.TryDispose();
        }
        #endregion
    }
}
