/*
 * Builds the controls of the climate-zone page: a top bar with close and accept commands, two
 * bottom buttons, labels, circular buttons and two horizontal sliders, all added to `_mainLayout`
 * or `_layout`. The Init methods create and place controls. The two Update…Slider methods can run
 * again later, because each one removes the previous slider before adding a new one. OnAppearing
 * then attaches click and value-changed handlers, so every button and both sliders must exist
 * before the page appears. The flags `_isCloseButtonAlreadyClicked` and
 * `_isAcceptButtonAlreadyClicked` are shared by both commands, which makes closing and accepting
 * mutually exclusive and each one run at most once.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Helper;
using ByMeLib.Resx;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.Common;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CircularButton = Widgets.CustomButton.CircularButton;
using Command = Xamarin.Forms.Command;
using PortraitCircularButton = Widgets.CustomButton.PortraitCircularButton;
using TextAlignment = Xamarin.Forms.TextAlignment;
using FontAttributes = Xamarin.Forms.FontAttributes;

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage : ByMeContentPage
    {
        /// <summary>
        /// Creates the close and accept commands, the top bar that uses them, and the separate
        /// bottom close and accept buttons. The top bar goes on `_mainLayout`, not `_layout`, so it
        /// sits outside the content area the other Init methods fill.
        /// </summary>
        private void InitTopBar()
        {
            // The close command runs its body only if neither flag is set yet. A second tap on
            // close, or a tap on close after accept, does nothing. CloseButtonEvent is raised only
            // in scenario mode. Outside scenario mode the page is simply removed without notifying
            // anyone.
            _closeCommand = new Command(async _ =>
            {
                if (!_isCloseButtonAlreadyClicked && !_isAcceptButtonAlreadyClicked)
                {
                    _isCloseButtonAlreadyClicked = true;
                    if (_isScenario)
                    {
                        CloseButtonEvent?.Invoke(this, null);
                    }

                    // The flag set above stays true during this 250 ms wait, so taps that arrive
                    // before the page is removed and disposed are ignored.
                    await Task.Delay(250);
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            // Accept works like close, but it raises AcceptButtonEvent in every mode, not only in
            // scenarios. Because it checks the same two flags, the two commands cannot both fire.
            _acceptCommand = new Command(async () =>
            {
                if (!_isAcceptButtonAlreadyClicked && !_isCloseButtonAlreadyClicked)
                {
                    _isAcceptButtonAlreadyClicked = true;
                    AcceptButtonEvent?.Invoke(this, null);
                    await Task.Delay(250);
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            // VisibilityMask is built by joining strings: "1000" on mobile or "1100" otherwise,
            // then "1" or "0" for scenario mode. For example, a non-mobile device in scenario mode
            // gets "11001", and a mobile device outside scenarios gets "10000".
            _topBar = new TopBar.TopBar
            {
                BindingContext = _viewModel,
                MainColorMobile = _viewModel.MainColor,
                LeftButtonTappedCommand = _closeCommand,
                RightButtonTappedCommand = _acceptCommand,
                SVGLeftImage = "SS_home_close",
                SVGRightImage = "SS_home_confirm",
                VisibilityMask = (UIMeasure.DeviceType == DeviceType.mobile ? "1000" : "1100") + (_isScenario ? "1" : "0"),
            };

            // With AbsoluteLayoutFlags.All, every bounds value is a proportion of the parent.
            AbsoluteLayout.SetLayoutFlags(_topBar, AbsoluteLayoutFlags.All);
            // The bar spans the full width at the top. Its height is 0.098 of the parent on mobile
            // and 0.16 on other device types.
            AbsoluteLayout.SetLayoutBounds(_topBar, UIMeasure.DeviceType == DeviceType.mobile ? new Rectangle(0, 0, 1, 0.098) : new Rectangle(0, 0, 1, 0.16));

            _mainLayout.Children.Add(_topBar);
            _closeButton = new CloseButton
            {
                Style = UIHelper.PoupUpButtonStyle,
            };

            // These bindings name paths, not sources, so they resolve against whatever
            // BindingContext the button inherits after it is added to the layout.
            _closeButton.SetBinding(VisualElement.HeightRequestProperty, "BottomButtonHeight");
            _closeButton.SetBinding(VisualElement.WidthRequestProperty, "BottomButtonWidth");

            AbsoluteLayout.SetLayoutFlags(_closeButton, AbsoluteLayoutFlags.PositionProportional);
            // Proportional position (0,1) anchors the close button at the bottom-left corner,
            // sized by its own content.
            AbsoluteLayout.SetLayoutBounds(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            _mainLayout.Children.Add(_closeButton);
            _acceptButton = new AcceptButton
            {
                Style = UIHelper.PoupUpButtonStyle,
            };

            _acceptButton.SetBinding(VisualElement.HeightRequestProperty, "BottomButtonHeight");
            _acceptButton.SetBinding(VisualElement.WidthRequestProperty, "BottomButtonWidth");

            AbsoluteLayout.SetLayoutFlags(_acceptButton, AbsoluteLayoutFlags.PositionProportional);
            // Position (1,1) anchors the accept button at the bottom-right corner, mirroring the
            // close button.
            AbsoluteLayout.SetLayoutBounds(_acceptButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            _mainLayout.Children.Add(_acceptButton);
            // The bottom accept button is shown only in scenario mode on a device type for which
            // IsMts() is true. It stays hidden in all other cases.
            _acceptButton.IsVisible = _isScenario && UIMeasure.DeviceType.IsMts();
        }

        /// <summary>
        /// Creates every label and adds them to `_layout` in a fixed order. `_durationLabel`,
        /// `_temperatureLabel` and `_titleLabel` get no text here, and `_errorLabel` starts empty.
        /// Their content must be set elsewhere before they show anything.
        /// </summary>
        private void InitLabels()
        {
            _titleLabel = new HtmlFormattedLabel();
            _modeTitleLabel = new Label
            {
                Text = AppResources.ClimaZoneModeTitle.ToUpper(),
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "RobotoCondensed-Bold.ttf#RobotoCondensed-Bold",
            };

            _modeLabel = new Label
            {
                Text = AppResources.ClimaZoneOffLabel,
                TextColor = Color.White,
                AutomationId = "ModeLabel",
                LineBreakMode = LineBreakMode.TailTruncation,
            };

            _durationTitleLabel = new Label
            {
                Text = AppResources.ClimaZoneDurationTitle.ToUpper(),
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
            };

            _durationLabel = new Label
            {
                TextColor = Color.White,
                AutomationId = "DurationLabel",
            };

            _temperatureTitleLabel = new Label
            {
                Text = AppResources.ClimaControlTemperatureTitle.ToUpper(),
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
            };

            _temperatureLabel = new Label();

            // The edit caption depends only on `_isMitsubishi`. Any page that is not Mitsubishi
            // gets the generic clima-zone text.
            _editButtonLabel = new Label()
            {
                Text = _isMitsubishi ? AppResources.MitsubishiEditButtonText : AppResources.ClimaZoneEditButtonText,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            // The change-position caption checks only `_isLg`. Every page that is not LG,
            // including non-Mitsubishi ones, gets the Mitsubishi caption.
            _changePositionButtonLabel = new Label()
            {
                Text = _isLg ? AppResources.LgChangeButtonText : AppResources.MitsubishiChangeButtonText,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            _onOffButtonLabel = new Label()
            {
                Text = AppResources.ClimaZoneOnOffButtonText,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            _fanSpeedLabel = new Label()
            {
                Text = AppResources.ClimaZoneFanSpeedText,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            _errorLabel = new Label()
            {
                Text = string.Empty,
                TextColor = UIHelper.IconAlarmRed,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            _layout.Children.Add(_titleLabel);
            _layout.Children.Add(_modeTitleLabel);
            _layout.Children.Add(_modeLabel);
            _layout.Children.Add(_durationTitleLabel);
            _layout.Children.Add(_durationLabel);
            _layout.Children.Add(_temperatureTitleLabel);
            _layout.Children.Add(_temperatureLabel);
            _layout.Children.Add(_editButtonLabel);
            _layout.Children.Add(_changePositionButtonLabel);
            _layout.Children.Add(_onOffButtonLabel);
            _layout.Children.Add(_fanSpeedLabel);
            _layout.Children.Add(_errorLabel);
        }

        /// <summary>
        /// Creates all circular buttons in landscape and portrait variants. Only the mode, status,
        /// edit, change-position, on/off and mid-season buttons are added to `_layout` here. The
        /// plus, minus and fan buttons are added by InitSliders, depending on device type.
        /// </summary>
        private void InitButtons()
        {
            _workingModeButton = new CircularButton
            {
                FullDimension = true,
                BackgroundColor = Color.Transparent,
                OpacityBackgroundColor = 0f,
                SvgDimension = 0.35f,
                AutomationId = "WorkingModeButton",
            };

            _overModeButton = new CircularButton
            {
                FullDimension = true,
                BackgroundColor = Color.Transparent,
                OpacityBackgroundColor = 0f,
                SvgDimension = 0.5f,
                AutomationId = "OverModeButton",
            };

            // Unlike the other mode buttons, `_outStatusButton` sets no BackgroundColor, so it
            // keeps the CircularButton default.
            _outStatusButton = new CircularButton
            {
                FullDimension = true,
                OpacityBackgroundColor = 0f,
                SvgDimension = 0.53f,
                AutomationId = "OutStatusButton",
            };

            _midSeasonModeButton = new CircularButton
            {
                FullDimension = true,
                BackgroundColor = Color.Transparent,
                OpacityBackgroundColor = 0f,
                SvgDimension = 0.5f,
                IconCategory = "SFE_Clima_mezzastagione_trans",
                AutomationId = "MidSeasonModeButton",
            };

            _editButton = new CircularButton
            {
                IconCategory = "SFE_modifica",
                FullDimension = true,
                AutomationId = "EditButton",
            };

            _changePositionButton = new CircularButton
            {
                IconCategory = "DP_SwingVer",
                FullDimension = true,
                AutomationId = "ChangePositionButton",
            };

            _onOffButton = new CircularButton
            {
                IconCategory = "SFE_Cmd_HVACModeOFF",
                FullDimension = true,
                AutomationId = "OnOffButton",
            };

            _minusButton = new CircularButton
            {
                IconCategory = "SFE_meno",
                FullDimension = true,
                AutomationId = "MinusButton",
            };

            _plusButton = new CircularButton
            {
                IconCategory = "SS_mess_nuovo",
                FullDimension = true,
                AutomationId = "PlusButton",
            };

            // The fan minus and plus buttons use one icon on mobile and a different value-step
            // icon on other device types.
            _minusFanButton = new CircularButton
            {
                IconCategory = UIMeasure.DeviceType == DeviceType.mobile ? "SFE_meno" : "SS_value_less",
                FullDimension = true,
                AutomationId = "MinusFanButton",
            };

            _plusFanButton = new CircularButton
            {
                IconCategory = UIMeasure.DeviceType == DeviceType.mobile ? "SS_mess_nuovo" : "SS_value_more",
                FullDimension = true,
                AutomationId = "PlusFanButton",
            };

            _autoFanButton = new CircularButton
            {
                Text = AppResources.ClimaZoneAutoButtonLabel.ToUpper(),
                FullDimension = true,
                AutomationId = "AutoFanButton",
            };

            // Portrait variants add TextHeightPadding 15. IsRight is set on the plus and auto
            // variants only.
            _minusButtonPortrait = new PortraitCircularButton
            {
                IconCategory = "SFE_meno",
                FullDimension = true,
                TextHeightPadding = 15,
                AutomationId = "MinusPortraitButton",
            };

            _plusButtonPortrait = new PortraitCircularButton
            {
                IconCategory = "SS_mess_nuovo",
                FullDimension = true,
                IsRight = true,
                TextHeightPadding = 15,
                AutomationId = "PlusPortraitButton",
            };

            _minusFanButtonPortrait = new PortraitCircularButton
            {
                IconCategory = UIMeasure.DeviceType == DeviceType.mobile ? "SFE_meno" : "SS_value_less",
                FullDimension = true,
                TextHeightPadding = 15,
                AutomationId = "MinusFanPortraitButton",
            };

            // On non-mobile devices this plus button gets the same "SS_value_less" icon as the
            // minus fan button.
            _plusFanButtonPortrait = new PortraitCircularButton
            {
                IconCategory = UIMeasure.DeviceType == DeviceType.mobile ? "SS_mess_nuovo" : "SS_value_less",
                FullDimension = true,
                IsRight = true,
                TextHeightPadding = 15,
                AutomationId = "PlusFanPortraitButton",
            };

            _autoFanButtonPortrait = new PortraitCircularButton
            {
                Text = AppResources.ClimaZoneAutoButtonLabel.ToUpper(),
                FullDimension = true,
                IsRight = true,
                TextHeightPadding = 15,
                AutomationId = "AutoFanPortraitButton",
            };

            // Both auto labels come from the same upper-cased resource, so they always have the
            // same length and are truncated together. A text longer than four characters keeps its
            // first four and gains an ellipsis, so "ABCDEFG" becomes "ABCD...". Because the
            // condition requires a length over four, Substring(0, 4) is always in range.
            if (_autoFanButton.Text.Length > 4 || _autoFanButtonPortrait.Text.Length > 4)
            {
                _autoFanButton.Text = $"{_autoFanButton.Text.Substring(0, 4)}...";
                _autoFanButtonPortrait.Text = $"{_autoFanButtonPortrait.Text.Substring(0, 4)}...";
            }

            _layout.Children.Add(_workingModeButton);
            _layout.Children.Add(_overModeButton);
            _layout.Children.Add(_outStatusButton);
            _layout.Children.Add(_editButton);
            _layout.Children.Add(_changePositionButton);
            _layout.Children.Add(_onOffButton);
            _layout.Children.Add(_midSeasonModeButton);
        }

        /// <summary>
        /// The temperature plus and minus buttons, in both variants, accept multiple touches. The
        /// fan-speed plus and minus buttons do not.
        /// </summary>
        private void InitAllowMultipleTouchInMinusPlusButton()
        {
            _minusButton.AllowMultiTouch = true;
            _plusButton.AllowMultiTouch = true;
            _minusFanButton.AllowMultiTouch = false;
            _plusFanButton.AllowMultiTouch = false;
            _minusButtonPortrait.AllowMultiTouch = true;
            _plusButtonPortrait.AllowMultiTouch = true;
            _minusFanButtonPortrait.AllowMultiTouch = false;
            _plusFanButtonPortrait.AllowMultiTouch = false;
        }

        /// <summary>
        /// Builds both sliders first, then adds the step buttons for the current device type.
        /// Mobile gets the portrait plus and minus buttons but the landscape `_autoFanButton`, with
        /// its text padding raised to 16. Other devices get the landscape set.
        /// </summary>
        private void InitSliders()
        {
            UpdateTemperatureSlider();
            UpdateFanSpeedSlider();

            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                _autoFanButton.TextHeightPadding = 16;
                _layout.Children.Add(_minusButtonPortrait);
                _layout.Children.Add(_plusButtonPortrait);
                _layout.Children.Add(_autoFanButton);
                _layout.Children.Add(_minusFanButtonPortrait);
                _layout.Children.Add(_plusFanButtonPortrait);
            }
            else
            {
                _layout.Children.Add(_minusButton);
                _layout.Children.Add(_plusButton);
                _layout.Children.Add(_autoFanButton);
                _layout.Children.Add(_minusFanButton);
                _layout.Children.Add(_plusFanButton);
            }
        }

        /// <summary>
        /// Replaces any existing temperature slider with a new one. The slider always reflects the
        /// current manufacturer flags and mode values, so this can be called again after the mode
        /// changes.
        /// </summary>
        private void UpdateTemperatureSlider()
        {
            if (_temperatureSlider != null)
            {
                _layout.Children.Remove(_temperatureSlider);
            }

            // The 360 steps cover values 4 to 40: (40 − 4) / 0.1 = 360, so each step is 0.1
            // degrees. Step 180, for example, maps to 4 + 180 × 0.1 = 22.
            _temperatureSlider = new HorizontalSliderWidget
            {
                MinStepValue = 0,
                MaxStepValue = 360,
                MinValue = 4,
                MaxValue = 40,
                SetPointStep = 0.1,
                IsValueShowed = true,
                StrokeWidth = UIMeasure.DeviceType.IsMts() ? 4 : 5,
                AutomationId = "TemperatureSlider",
            };

            // Mitsubishi, LG and Daikin pages get a slider with no knob and a two-colour yellow
            // fill. Their ChangeOverMode comes from `_hvacMode`, which gives null when `_hvacMode`
            // is null.
            if (_isMitsubishi || _isLg || _isDaikin)
            {
                _temperatureSlider.IsWithoutKnob = true;
                _temperatureSlider.FillColors = new[] { UIHelper.Yellow.ToSKColor(), UIHelper.DarkYellow.ToSKColor() };
                _temperatureSlider.ChangeOverMode = _hvacMode?.Value;
            }
            else
            {
                // For other pages the fill depends on `_changeOverMode`. "Heating" gets a
                // three-colour gradient, "Cooling" gets the same three colours in reverse order,
                // and any other value, including null, gets a two-colour fill.
                _temperatureSlider.FillColors =
                    _changeOverMode?.Value == "Heating" ? new[] { new SKColor(0, 99, 46), new SKColor(253, 220, 0), new SKColor(190, 10, 38) } :
                    _changeOverMode?.Value == "Cooling" ? new[] { new SKColor(190, 10, 38), new SKColor(253, 220, 0), new SKColor(0, 99, 46) } :
                    new[] { new SKColor(255, 192, 6), new SKColor(220, 110, 41) };
                _temperatureSlider.ChangeOverMode = _changeOverMode?.Value;
            }
            // The new slider is appended after every existing child of `_layout`, so after a
            // rebuild it is the last child.
            _layout.Children.Add(_temperatureSlider);
        }

        /// <summary>
        /// Replaces any existing fan slider. Its 100 steps map one-to-one onto values 0 to 100 with
        /// a step of 1, so step n means speed n.
        /// </summary>
        private void UpdateFanSpeedSlider()
        {
            if (_fanSpeedSlider != null)
            {
                _layout.Children.Remove(_fanSpeedSlider);
            }

            _fanSpeedSlider = new HorizontalSliderWidget
            {
                MinStepValue = 0,
                MaxStepValue = 100,
                MinValue = 0,
                MaxValue = 100,
                SetPointStep = 1,
                StrokeWidth = UIMeasure.DeviceType.IsMts() ? 4 : 5,
                AutomationId = "FanSpeedSlider",
            };

            _layout.Children.Add(_fanSpeedSlider);
        }

        /// <summary>
        /// Attaches every click and value-changed handler. The portrait and landscape variants of
        /// each plus, minus and auto button share one handler, so the behaviour is the same
        /// whichever variant is on screen. Each slider handler is attached to the slider instance
        /// that exists at this moment.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            _closeButton.Clicked += CloseButton_Clicked;
            _acceptButton.Clicked += AcceptButton_Clicked;
            _minusButton.Clicked += MinusButton_Clicked;
            _plusButton.Clicked += PlusButton_Clicked;
            _minusFanButton.Clicked += MinusFanButton_Clicked;
            _plusFanButton.Clicked += PlusFanButton_Clicked;
            _autoFanButton.Clicked += AutoFanButton_Clicked;
            _minusButtonPortrait.Clicked += MinusButton_Clicked;
            _plusButtonPortrait.Clicked += PlusButton_Clicked;
            _minusFanButtonPortrait.Clicked += MinusFanButton_Clicked;
            _plusFanButtonPortrait.Clicked += PlusFanButton_Clicked;
            _autoFanButtonPortrait.Clicked += AutoFanButton_Clicked;
            _onOffButton.Clicked += OnOffButton_Clicked;
            _editButton.Clicked += EditButton_Clicked;
            _changePositionButton.Clicked += ChangePosition_Clicked;
            _temperatureSlider.ValueChanged += TemperatureSlider_Changed;
            _fanSpeedSlider.ValueChanged += FanSpeedSlider_Changed;
        }
    }
}
