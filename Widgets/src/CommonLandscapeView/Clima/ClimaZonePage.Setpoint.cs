/*
 * Handles the clima zone page's close and accept actions and turns temperature and fan-speed input
 * into gateway commands. Each sending path opens a realm, looks up the clima by _climaUid, picks a
 * command by its Sfetype, sends a formatted value with the clima's GatewayUid, then disposes the
 * realm. The plus and minus buttons either send relative "Increase"/"Decrease" step commands for
 * some device kinds, or move the slider locally in 0.1 steps and send the absolute setpoint on
 * release. Those handlers share _currTempSetPoint, _isChangingSliderTemp, _isStoppingLongPress and
 * the enable timer with the slider handler.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Realms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.CustomButton;
using Widgets.Effects;
using Widgets.SimpleSlider;

// ReSharper disable UseNullPropagation

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage : ByMeContentPage
    {
        private async void Close(object parameter)
        {
            // The flag is never reset in this method, so later close clicks on the same page
            // instance do nothing.
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                
                if (_isScenario)
                {
                    //to restore status
                    CloseButtonEvent?.Invoke(this, null);
                }

                // The page is removed and disposed only after a 250 ms wait, and only after
                // CloseButtonEvent has been raised for a scenario.
                await Task.Delay(250);
                Navigation.RemovePage(this);
                Dispose();
            }
        }
      
        private async void Accept()
        {
            // Works like Close. The one-shot flag blocks a second AcceptButtonEvent, and the event
            // is raised whether or not the page is a scenario.
            if (!_isAcceptButtonAlreadyClicked)
            {
                _isAcceptButtonAlreadyClicked = true;
              
                // Listeners run before the page is removed from navigation and disposed.
                AcceptButtonEvent?.Invoke(this,null);
              
                await Task.Delay(250);
                Navigation.RemovePage(this);
                Dispose();
               
            }
        }
      
 

        private void TemperatureSlider_Changed()
        {
            // The mode check runs before the command lookup, so it happens even when no setpoint
            // command is found.
            CheckModeIsAutoAndChangeToTimedManual();
            var realm = ByMeRealmProvider.GetRealm();
            var sysFunc = realm.GetClimaByUid(_climaUid);
            // A regulator uses the water setpoint command and anything else uses the ambient one.
            // The null-conditional operators make a missing clima or command list end up as a null
            // command.
            var setpointCommand = sysFunc?.Commands?.FirstOrDefault(s =>
                s.Sfetype == (_isClimaRegulator ? Constants.ClimaCommands.Cmd_WaterSetpoint : Constants.ClimaCommands.Cmd_AmbientSetpoint));
            
            LogBroker.Instance.TraceDebug($"[ClimaZonePage] [TemperatureSlider] setpointCommand is null? {setpointCommand == null}");
            
            // The timer restarts on every slider change, even when nothing is sent.
            StartEnableTimer(TimeOutInMillisBeforeDoAction);

            if (setpointCommand != null)
            {
                // The stored setpoint follows the slider only when a command exists, so the plus
                // and minus clamping below compares against the last value actually sent.
                _currTempSetPoint = _temperatureSlider.GetShowedValue();
                // The value has one decimal and an invariant-culture dot, for example 21.46
                // becomes "21.5" whatever the device locale.
                ConnectionSetupService.Instance.SendCommand(_currTempSetPoint.ToString("0.0", CultureInfo.InvariantCulture),
                    setpointCommand, sysFunc.GatewayUid);
            }

            // The realm is disposed on both the sent and the not-sent path.
            realm.TryDispose();
        }

        private void PlusButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // These device kinds get a relative step command: the slider and _currTempSetPoint are
            // left untouched and every touch event sends "Increase".
            if (_isVimcoal || _isDaikin || _isMitsubishi ||
                _isLg)
            {
                // The action is pushed into _sendCommandHandler from a thread-pool task rather
                // than from the touch handler's own thread.
                Task.Run(() =>
                {
                    _sendCommandHandler.OnNext(() =>
                    {
                        CheckModeIsAutoAndChangeToTimedManual();
                        var realm = ByMeRealmProvider.GetRealm();
                        var sysFunc = realm.GetClimaByUid(_climaUid);
                        var setpointCommand = sysFunc?.Commands?.FirstOrDefault(s =>
                            s.Sfetype == Constants.ClimaCommands.Cmd_AmbientSetpointStep);
                        if (setpointCommand != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("Increase", setpointCommand, sysFunc.GatewayUid);
                        }

                        realm.TryDispose();
                    });
                });
            }
            else
            {
                // downSubTap is used only to tag the log lines of this touch.
                var downSubTap = LongPressEffect.NextMboxSubIntDown;
            
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] PRE {downSubTap} - Touching {e.TouchAction} ...");
            
                // Releasing during a long touch sets the stop flag. The Up event itself still
                // falls through, steps the value and sends.
                if (e.TouchAction == TouchAction.Up && LongTouchActive)
                    _isStoppingLongPress = true;

                if (e.TouchAction == TouchAction.Down)
                {
                    // While the stop flag is set, Down events are ignored entirely, with no step
                    // and no timer change.
                    if (_isStoppingLongPress)
                        return;
                    
                    LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] {downSubTap} - _isChangingSliderTemp = true");
                    
                    // Stopping the enable timer on Down keeps it from firing while the user is
                    // still pressing.
                    EndEnableTimer();
                    _isChangingSliderTemp = true;
                }
            
                var curSliderTemp = _temperatureSlider.GetShowedValue();
                // Each event steps from the slider's shown value, for example 21.0 becomes 21.1.
                var newTempSetPoint = curSliderTemp + 0.1;
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] PRE {downSubTap} - newTempSetPoint {newTempSetPoint} " +
                                              $"| _currTempSetPoint {_currTempSetPoint} | Temp Slider {curSliderTemp} | LongTouchActive {LongTouchActive}");
                
                // Outside a long touch, a slider that is more than 0.1 above the stored setpoint
                // is pulled back. For example, slider 21.5 and stored 21.0 give 21.6, a gap of
                // 0.6, so the result becomes 21.1. A slider below the stored value is not clamped
                // here.
                if (!LongTouchActive && (newTempSetPoint - _currTempSetPoint) > 0.1)
                {
                    newTempSetPoint = _currTempSetPoint + 0.1;
                }
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] POST {downSubTap} - newTempSetPoint {newTempSetPoint} " +
                                              $"| _currTempSetPoint {_currTempSetPoint} | Temp Slider {curSliderTemp} | LongTouchActive {LongTouchActive}");
                
                _currTempSetPoint = newTempSetPoint;
                
                // The slider is updated and redrawn on every touch event, but a command goes out
                // only on Up.
                _temperatureSlider.SetValue(_currTempSetPoint);
                _temperatureSlider.InvalidateSurface();
                
                if (e.TouchAction == TouchAction.Up)
                {   
                    // The lambda reads the slider when it runs, not when it is queued, so it sends
                    // whatever the slider shows at that moment.
                    _sendCommandHandler.OnNext(() =>
                    {
                        CheckModeIsAutoAndChangeToTimedManual();
                        var realm = ByMeRealmProvider.GetRealm();
                        var sysFunc = realm.GetClimaByUid(_climaUid);
                        var setpointCommand = sysFunc?.Commands?.FirstOrDefault(s =>
                            s.Sfetype == (_isClimaRegulator ? Constants.ClimaCommands.Cmd_WaterSetpoint : Constants.ClimaCommands.Cmd_AmbientSetpoint));
                        
                        LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] {downSubTap} - setpointCommand is null? {setpointCommand == null}");
                        
                        if (setpointCommand != null)
                        {
                            ConnectionSetupService.Instance.SendCommand(_temperatureSlider.GetShowedValue().ToString("0.0", CultureInfo.InvariantCulture),
                                setpointCommand, sysFunc.GatewayUid);
                            
                            // Unlike the slider handler, the timer restarts here only after a
                            // command was actually sent.
                            StartEnableTimer(TimeOutInMillisBeforeDoAction);
                        }

                        realm.TryDispose();
                    });
                    
                }
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [PlusButton] POST {downSubTap} - ... Touching {e.TouchAction} Finished!");
            }
        }

        private void MinusButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // Mirrors the plus button for the same device kinds, sending "Decrease" steps.
            if (_isVimcoal || _isDaikin || _isMitsubishi ||
                _isLg)
            {
                Task.Run(() =>
                {
                    _sendCommandHandler.OnNext(() =>
                    {
                        CheckModeIsAutoAndChangeToTimedManual();
                        var realm = ByMeRealmProvider.GetRealm();
                        var sysFunc = realm.GetClimaByUid(_climaUid);
                        var setpointCommand =
                            sysFunc?.Commands?.FirstOrDefault(s =>
                                s.Sfetype == Constants.ClimaCommands.Cmd_AmbientSetpointStep);
                        if (setpointCommand != null)
                        {
                            ConnectionSetupService.Instance.SendCommand("Decrease", setpointCommand, sysFunc.GatewayUid);
                        }

                        realm.TryDispose();
                    });
                });
            }
            else
            {
                var downSubTap = LongPressEffect.NextMboxSubIntDown;
            
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] PRE {downSubTap} - Touching {e.TouchAction} ...");
            
                // Same long-press stop handling as the plus button.
                if (e.TouchAction == TouchAction.Up && LongTouchActive)
                    _isStoppingLongPress = true;

                if (e.TouchAction == TouchAction.Down)
                {
                    if (_isStoppingLongPress)
                        return;
                    
                    // Here the timer is stopped before the log line. The order has no effect on
                    // the result.
                    EndEnableTimer();
                    
                    LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] {downSubTap} - _isChangingSliderTemp = true");
                    
                    _isChangingSliderTemp = true;
                }
                
                var curSliderTemp = _temperatureSlider.GetShowedValue();
                // For example, a slider at 21.0 becomes 20.9.
                var newTempSetPoint = curSliderTemp - 0.1;
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] PRE {downSubTap} - newTempSetPoint {newTempSetPoint} " +
                                              $"| _currTempSetPoint {_currTempSetPoint} | Temp Slider {curSliderTemp} | LongTouchActive {LongTouchActive}");
                
                // Math.Abs makes this clamp work in both directions. For example, slider 20.5 and
                // stored 21.0 give 20.4, a gap of 0.6, so the result becomes 20.9. A slider far
                // above the stored value is clamped the same way.
                if (!LongTouchActive && Math.Abs(newTempSetPoint - _currTempSetPoint) > 0.1)
                {
                    newTempSetPoint = _currTempSetPoint - 0.1;
                }
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] POST {downSubTap} - newTempSetPoint {newTempSetPoint} " +
                                              $"| _currTempSetPoint {_currTempSetPoint} | Temp Slider {curSliderTemp} | LongTouchActive {LongTouchActive}");
                
                _currTempSetPoint = newTempSetPoint;
                
                _temperatureSlider.SetValue(_currTempSetPoint);
                _temperatureSlider.InvalidateSurface();
                
                if (e.TouchAction == TouchAction.Up)
                {   
                    // Sends the absolute setpoint on release, using the same command choice as the
                    // slider handler.
                    _sendCommandHandler.OnNext(() =>
                    {
                        CheckModeIsAutoAndChangeToTimedManual();
                        var realm = ByMeRealmProvider.GetRealm();
                        var sysFunc = realm.GetClimaByUid(_climaUid);
                        var setpointCommand = sysFunc?.Commands?.FirstOrDefault(s =>
                            s.Sfetype == (_isClimaRegulator ? Constants.ClimaCommands.Cmd_WaterSetpoint : Constants.ClimaCommands.Cmd_AmbientSetpoint));
                        
                        LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] {downSubTap} - setpointCommand is null? {setpointCommand == null}");
                        
                        if (setpointCommand != null)
                        {
                            ConnectionSetupService.Instance.SendCommand(_temperatureSlider.GetShowedValue().ToString("0.0", CultureInfo.InvariantCulture),
                                setpointCommand, sysFunc.GatewayUid);
                            
                            StartEnableTimer(TimeOutInMillisBeforeDoAction);
                        }

                        realm.TryDispose();
                    });
                    
                }
                
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] POST {downSubTap} - ... Touching {e.TouchAction} Finished!");
            }
        }

        /// <summary>
        /// Sends the fan slider's value as a whole number, for example 2.6 becomes "3". There is no
        /// mode switch and no timer here, and nothing happens if the clima has no fan-speed
        /// command.
        /// </summary>
        private void FanSpeedSlider_Changed()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var sysFunc = realm.GetClimaByUid(_climaUid);
            var setpointCommand = sysFunc?.Commands?.FirstOrDefault(s => s.Sfetype == Constants.ClimaCommands.Cmd_FanSpeed);

            if (setpointCommand != null)
            {
                ConnectionSetupService.Instance.SendCommand(_fanSpeedSlider.GetShowedValue().ToString("0", CultureInfo.InvariantCulture),
                    setpointCommand, sysFunc.GatewayUid);
            }

            realm.TryDispose();
        }
      
        private void __InitComponentRuntime() {
            // Builds the page's visual tree from its XAML definition at runtime.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClimaZonePage));
        }
    }
}
