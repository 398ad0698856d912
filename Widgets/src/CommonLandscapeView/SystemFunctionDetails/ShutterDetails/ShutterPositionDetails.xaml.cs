/*
 * Shows a page that displays and controls one shutter or curtain position. The position comes from
 * the local Realm store and is sent to the gateway. The constructor wires the model, the title,
 * the buttons and the slider, then subscribes to Realm notifications for the matching shutter. The
 * first notification loads the stored position. Later modifications move the slider, except while
 * the user is dragging. Releasing the slider, or tapping the Stop state of a button, sends a
 * command through ConnectionSetupService. Close and accept each run at most once, remove the page
 * and call Dispose, which releases the handlers, the subscription and the realm.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Realms;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Colors = ByMeLib.Constants.Colors;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShutterPositionDetails : ByMeContentPage
    {
        /// <summary>
        /// Raised by the close command, but only when the page was opened for a scenario.
        /// </summary>
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;
        
        /// <summary>
        /// Handle for notifications on the filtered shutter query; Dispose releases it before the
        /// realm it depends on.
        /// </summary>
        private readonly IDisposable _itemSubscription;
        private readonly ShutterPositionModel _model;
        private readonly Realm _realm;
        /// <summary>
        /// Parsed from itemId; if parsing fails, TryParse leaves it at 0, so the queries look for
        /// Idsf 0.
        /// </summary>
        private readonly int _targetId;
        private readonly bool _isScenario;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// True from ValueChanging until ValueChanged, so Callback ignores remote updates that
        /// would fight an ongoing drag.
        /// </summary>
        private bool _isMovingByMe;
        /// <summary>
        /// One-shot guards: after the first run, further taps or back presses cannot remove the
        /// page or dispose it a second time.
        /// </summary>
        private bool _isAcceptActionEnabled;
        private bool _isCloseActionEnabled;

        /// <summary>
        /// Captured at the first sizing; SetTitlePageMargin derives the tablet right margins from
        /// _width.
        /// </summary>
        private double _width;
        private double _height;
        
        public ShutterPositionDetails(string itemId, bool isScenario, bool isCurtain) 
        {
            // Both local handlers run their command and then detach both buttons, so after the
            // first tap neither button can fire again.
            void OnCloseButton(object s, EventArgsButtonClicked e)
            {
                _closeCommand?.Execute(null);
                if (CloseButton != null)
                {
                    CloseButton.Clicked -= OnCloseButton;
                }
                if (AcceptButton != null)
                {
                    AcceptButton.Clicked -= OnAcceptButton;
                }
            }

            void OnAcceptButton(object s, EventArgsButtonClicked e)
            {
                _acceptCommand?.Execute(null);
                if (CloseButton != null)
                {
                    CloseButton.Clicked -= OnCloseButton;
                }
                if (AcceptButton != null)
                {
                    AcceptButton.Clicked -= OnAcceptButton;
                }
            }

            _isAcceptActionEnabled = true;
            _isCloseActionEnabled = true;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            
            _model = new ShutterPositionModel();
            BindingContext = _model;
            _isMovingByMe = false;
            
            _isScenario = isScenario;
            // Sets the default top bar mask; on mobile it is replaced further down with a fourth
            // character of "1".
            InitViewModel(isScenario);
            
            int.TryParse(itemId, out _targetId);
            _realm = ByMeRealmProvider.GetRealm();

            // A live Realm query; the same query is both read for the title and subscribed to
            // below.
            var res = Queries.GetShutters(_realm)
                .Where(l => l.Idsf == _targetId);
            var title = res.FirstOrDefault().TryGetLocalizedName();

            // Wraps the title in right-to-left embedding (U+202B) and pop directional formatting
            // (U+202C) so it renders right-to-left in RTL languages.
            if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                title = "\u202b" + title + "\u202c";;
            }
            TitlePage.Text = title ?? AppResources.ShutterDetailsDefaultTitle;
            // Realm delivers the first callback with null changes, and Callback uses that to load
            // the initial position.
            _itemSubscription = res.SubscribeForNotifications(Callback);

            TitlePage.Text = title ?? AppResources.ShutterDetailsDefaultTitle;
            SliderTitle.Text = isCurtain ? AppResources.ShutterPositionDetailCurtainTitle : AppResources.ShutterPositionDetailShutterTitle;
            
            CloseButton.Clicked+= OnCloseButton;
            // The accept button exists only for scenarios on a model flagged as MTS; otherwise
            // only close is wired.
            if (isScenario && _model.IsMts)
            {
                AcceptButton.IsVisible = true;
                AcceptButton.Clicked+= OnAcceptButton;
                SetTitlePageMargin();
            }
            Slider.ValueChanged+=OnSliderPositionChanged;
            Slider.ValueChanging+=OnSliderPositionChanging;

            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                AbsoluteLayout.SetLayoutFlags(PartialLayout, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(PartialLine, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(PartialLayout, UIMeasure.Partial2);
                AbsoluteLayout.SetLayoutBounds(PartialLine, UIMeasure.PartialLine2);
                PartialLine.Color = Colors.GetMainColor();
            }

            else if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                AbsoluteLayout.SetLayoutFlags(PartialLayout, AbsoluteLayoutFlags.All);
                // With all-proportional flags, x = 1 pins the layout to the right edge while it
                // fills the full width and height.
                AbsoluteLayout.SetLayoutBounds(PartialLayout, new Rectangle(1, 0, 1, 1));
                _model.TopBarVisibilityMask = "1001" + (isScenario?"1":"0");
                this.TopBar.Title = title ?? AppResources.ShutterDetailsDefaultTitle;
            }
            
            ShutterIncrease.HeightRequest = UIMeasure.ButtonDimension;
            AbsoluteLayout.SetLayoutBounds(ShutterIncrease,new Rectangle(0,0,1,1));
            AbsoluteLayout.SetLayoutFlags(ShutterIncrease,AbsoluteLayoutFlags.All);
            
            // X is proportional (0.5 centres the label), while Y stays an absolute offset of
            // IconTitleTopMargin and the size is automatic.
            AbsoluteLayout.SetLayoutBounds(ShutterIncreaseLabel,new Rectangle(0.5,UIMeasure.IconTitleTopMargin,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(ShutterIncreaseLabel,AbsoluteLayoutFlags.XProportional);
            ShutterDecrease.HeightRequest = UIMeasure.ButtonDimension;
            AbsoluteLayout.SetLayoutBounds(ShutterDecrease,new Rectangle(0,0,1,1));
            AbsoluteLayout.SetLayoutFlags(ShutterDecrease,AbsoluteLayoutFlags.All);

            
            Slider.AnimationStarted += VertSliderWidgetOnAnimationStarted;
            Slider.SliderTapped += SliderOnSliderTapped;
        }

        private void SliderOnSliderTapped(object sender, EventArgs e)
        {
            SetDefaultButtonIcons();
        }

        /// <summary>
        /// The animation direction decides which button turns into Stop and which is disabled;
        /// SetDefaultButtonIcons restores both.
        /// </summary>
        private void VertSliderWidgetOnAnimationStarted(object sender, EventArgs e)
        {
            if (Slider.IsDownAnimation)
            {
                ShutterDecreaseLabel.Text = AppResources.ShutterStop;
                ToggleButtonActive(ShutterDecrease, true, "SS_Shutter_ShutterWithoutPosition_Cmd_STOP");
                ToggleButtonEnable(ShutterIncrease, false);
            }
            else
            {
                ShutterIncreaseLabel.Text = AppResources.ShutterStop;
                ToggleButtonActive(ShutterIncrease, true, "SS_Shutter_ShutterWithoutPosition_Cmd_STOP");
                ToggleButtonEnable(ShutterDecrease, false);
            }
        }

        private void InitViewModel(bool isScenario)
        {
            // The fifth character is "1" only for scenarios.
            _model.TopBarVisibilityMask = "1000" + (isScenario ? "1" : "0");
            _model.TopBarSVGLeftImage = "SS_home_close";
            _model.TopBarSVGRightImage = "SS_home_confirm";
            // Close raises CloseButtonEvent only in scenario mode, then removes the page and
            // disposes it; the guard makes repeated calls no-ops.
            _closeCommand = _model.LeftButtonTopBarTapped = new Command(_ => {
                if (!_isCloseActionEnabled)
                    return;
            
                _isCloseActionEnabled = false;

                if (_isScenario)
                {
                    CloseButtonEvent?.Invoke(this, null);
                }

                Navigation.RemovePage(this);
                Dispose();
            });
            
            // Accept always raises AcceptButtonEvent before removing and disposing the page,
            // guarded the same way as close.
            _acceptCommand = _model.RightButtonTopBarTapped = new Command(_ => {
                if (!_isAcceptActionEnabled)
                    return;
            
                _isAcceptActionEnabled = false;

                AcceptButtonEvent?.Invoke(this, null);
                
                Navigation.RemovePage(this);
                Dispose();
            });
        }
        
        /// <summary>
        /// Routes hardware back through the guarded close command; returning true stops the default
        /// navigation, since the command removes the page itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            return true;
        }        

        /// <summary>
        /// Detaches every slider handler added in the constructor, then disposes the subscription
        /// before the realm it was created from.
        /// </summary>
        public override void Dispose()
        {
            Slider.ValueChanged-=OnSliderPositionChanged;
            Slider.ValueChanging-=OnSliderPositionChanging;
            Slider.AnimationStarted -= VertSliderWidgetOnAnimationStarted;
            Slider.SliderTapped -= SliderOnSliderTapped;
            _itemSubscription.TryDispose();
            _realm.TryDispose();
        }
        
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Errors are only logged; the slider keeps its last value.
            if (error != null)
            {
                Comm.Log.LogBroker.Instance.TraceError(error.Message);
                return;
            }

            // Null changes marks the initial notification: load the stored position and prepare
            // the slider animation.
            if (changes == null)
            {
                SetupWidget();
                Slider.InitAnimation();
                return;
            }

            foreach (var i in changes.ModifiedIndices)
            {
                // Skipped entirely while the user is dragging, so a drag is not overwritten
                // mid-gesture.
                if (!_isMovingByMe)
                {
                    var item = sender[i];
                    var state = item?.States.FirstOrDefault(s => "SFE_State_Shutter".Equals(s.Sfetype));
                    // A state without "change" (any case) is a settled position: reset the buttons
                    // and reload the value from the store.
                    if (state != null && !state.Value.ToLower().Contains("change"))
                    {
                        SetDefaultButtonIcons();
                        SetupWidget();
                        continue;
                    }
                    if (state != null && state.Value.ToLower().Contains("change"))
                    {
                        // For a moving state, the first run of digits is the target; a value such
                        // as "change 40" gives "40".
                        var stringValue = System.Text.RegularExpressions.Regex.Match(state.Value, @"\d+").Value;

                        // HandleChangeToMessage is false right after a button tap, so that first
                        // change message is skipped (the slider was already set locally); it is
                        // re-enabled below either way.
                        if (!stringValue.Equals("") && Slider.HandleChangeToMessage && int.TryParse(stringValue, out var positionValue))
                        {
                            Slider.SetValuePassive(positionValue);
                            SetDefaultButtonIcons();
                            Slider.StartAnimation(true);
                        }
                        Slider.HandleChangeToMessage = true;
                    }
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Runs once, on the first allocation with positive size, while the model reports its
            // size as unset.
            if (Width > 0 && Height > 0 && !_model.IsSizeSetted)
            {
                _width = width;
                _height = height;
                _model.SetSize(Width, Height);
                Slider.StrokeWidth = _model.StrokeSize;
                SetTitlePageMargin();
            }
        }

        private void SetupWidget()
        {
            var item = Queries.GetShutters(_realm)
                .FirstOrDefault(l => l.Idsf == _targetId);
            // A missing shutter or state falls back to "0". A non-numeric value fails the parse
            // and leaves the slider where it was, but the animation is stopped in every case.
            var state = item?.States?.FirstOrDefault(s => "SFE_State_Shutter".Equals(s.Sfetype));
            var value = state?.Value ?? "0";
        
            if (int.TryParse(value, out var positionValue))
            {
                Slider.SetValuePassive(positionValue);
            }
            Slider.StopAnimation();
        }
        
        private void OnSliderPositionChanged(object sender, SliderEventArgs e)
        {
            var item = Queries.GetShutters(_realm)
                .FirstOrDefault(l => l.Idsf == _targetId);
            if (item != null)
            {
                // The slider value is truncated and formatted culture-independently, e.g. 42.7 is
                // sent as "42".
                var state = ((int)Slider.Value).ToString(CultureInfo.InvariantCulture);
                var command = item.Commands?.FirstOrDefault(c => "SFE_Cmd_Shutter".Equals(c.Sfetype));
                var gatewayUid = item.GatewayUid;
                if (command != null)
                {
                    ConnectionSetupService.Instance.SendCommand(state, command, gatewayUid);
                }
            }

            // Ends the drag window opened by OnSliderPositionChanging, so later notifications
            // update the slider again.
            _isMovingByMe = false;
        }
        
        private void SendStopCommand()
        {
             var item = Queries.GetShutters(_realm)
                                .FirstOrDefault(l => l.Idsf == _targetId);
                        if (item != null)
                        {
                            // Sends the literal "Stop" through the same shutter command used for
                            // positions.
                            var state = "Stop";
                            var command = item.Commands?.FirstOrDefault(c => "SFE_Cmd_Shutter".Equals(c.Sfetype));
                            var gatewayUid = item.GatewayUid;
                            if (command != null)
                            {
                                ConnectionSetupService.Instance.SendCommand(state, command, gatewayUid);
                            }
                        }
        }

        private void OnSliderPositionChanging(object sender, SliderEventArgs e)
        {
            _isMovingByMe = true;
        }

        private void ShutterIncrease_Tapped(object sender, EventArgsButtonClicked e)
        {
            // When inactive, the button moves the slider to 0 and animates; when it shows Stop
            // (active), it sends Stop instead.
            if(!ShutterIncrease.IsActive)
            {
                Slider.SetValue(0);
                // Suppresses applying the next change notification, since the slider already holds
                // the target.
                Slider.HandleChangeToMessage = false;
                Slider.StartAnimation(true);
            }
            else
            {
                SendStopCommand();
            }
            
        }

        private void ShutterDecrease_Tapped(object sender, EventArgsButtonClicked e)
        {
            if (!ShutterDecrease.IsActive)
            {
                // Mirrors ShutterIncrease_Tapped, but targets 100.
                Slider.SetValue(100);
                Slider.HandleChangeToMessage = false;
                Slider.StartAnimation(true);
            }
            else
            {
                SendStopCommand();
            }

        }

        private void ToggleButtonEnable(CircularButton button, bool status)
        {
            button.IsEnabled = status;
            // Forces a redraw so the new state shows immediately.
            button.InvalidateSurface();
        }

        private void ToggleButtonActive(CircularButton button, bool status, string iconCategory)
        {
            button.IsActive = status;
            button.IconCategory = iconCategory;
            button.InvalidateSurface();
        }

        private void SetDefaultButtonIcons()
        {
            ShutterDecreaseLabel.Text = AppResources.ShutterDecrease;
            ShutterIncreaseLabel.Text = AppResources.ShutterIncrease;
            ToggleButtonActive(ShutterIncrease, false, "SS_Shutter_ShutterWithoutPosition_Cmd_UP");
            ToggleButtonActive(ShutterDecrease, false, "SS_Shutter_ShutterWithoutPosition_Cmd_DOWN");
            ToggleButtonEnable(ShutterIncrease, true);
            ToggleButtonEnable(ShutterDecrease, true);
        }
        
        private void SetTitlePageMargin()
        {
            // Scenario or MTS pages get a right margin, so the title leaves room for the top bar
            // buttons.
            if (_isScenario || UIMeasure.DeviceType.IsMts())
            {
                if (UIMeasure.DeviceType == DeviceType.tablet4_3)
                {
                    // Right margin is 9% of the width, e.g. a width of 1000 gives 90; _width is 0
                    // if this runs before OnSizeAllocated, which recomputes it.
                    TitlePage.Margin = new Thickness{ Left = (double)_model.Margin, Right = (double)(_width*0.09)};
                }

                if (UIMeasure.DeviceType == DeviceType.tablet16_9)
                {
                    // 8.5% of the width, e.g. 85 for a width of 1000.
                    TitlePage.Margin = new Thickness{ Left = (double)_model.Margin, Right = (double)(_width*0.085)};
                }

                // Checked last, so on MTS devices this symmetric margin wins over either tablet
                // value.
                if (UIMeasure.DeviceType.IsMts())
                {
                    TitlePage.Margin = new Thickness{ Left = (double)_model.Margin, Right = (double)_model.Margin};
                }
                
            }
            else
            {
                // Other pages get only the model's left margin.
                TitlePage.Margin = new Thickness{ Left = (double)_model.Margin};
            }
        } 
    }
}
