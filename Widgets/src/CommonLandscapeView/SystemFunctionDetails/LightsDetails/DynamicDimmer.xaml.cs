/*
 * Shows one light, found by _uid in the Realm database, with an on/off icon and a combined
 * intensity and white-temperature slider, and sends the user's changes back as commands. The
 * constructor builds the close and accept commands and the top-bar model, sets the title, adds the
 * on/off icon and, on MTS devices, wires the drawn canvas buttons. While the page is visible, a
 * Realm notification pushes the stored brightness and mixing-white values into the slider and
 * icon. A throttled slider subscription sends new values to a connected gateway, skipping values
 * that match the _previous fields in some cases. Closing or accepting removes the page and then
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.IPConnector.RequestArgs;
using Comm.Log;
using Comm.Model;
using Realms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.BlurView;
using Widgets.Common;
using Widgets.ColorSliderPicker;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.TopBar;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceType = ByMeLib.DeviceType;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicDimmer
    {
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// Throttle window in seconds: a slider value is sent only after one full second with no
        /// further ValueChanging event.
        /// </summary>
        private const int TimeOutBeforeDoAction = 1;

        private readonly string _uid;
        private readonly bool _isScenario;
        private readonly bool _isPhilipsHue;

        private IconWidgetView _onOffCommandIcon;

        private DynamicDimmerModel _model;
        private readonly Realm _realmInstance;
        private IconWidgetViewModel _onOffCommandIconViewModel;
        private IDisposable _dimmerSubscription;
        private IDisposable _sendPickerValuesSubscription;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;

        /// <summary>
        /// Each guard is set false on first use and never reset, so repeated taps can't remove or
        /// dispose the page twice.
        /// </summary>
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;

        /// <summary>
        /// Shared by the Realm callback, which stores received values, and SendValues, which
        /// compares against them to skip unchanged values.
        /// </summary>
        private int _previousWhiteTemperatureValue;
        private int _previousIntensityValue;

        private double _width;
        private double _height;

        public DynamicDimmer(string uid, bool isScenario, bool isPhilipsHue)
        {
            // The steps below depend on their order: _model must exist before PopulateTitle sets
            // its Title, and InitButton needs the XAML controls from InitializeComponent.
            // PopulateTitle and AddCommand open their own realm through GetDynamicDimmerSf, so
            // they don't depend on _realmInstance.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _uid = uid;
            _isScenario = isScenario;
            _isPhilipsHue = isPhilipsHue;

            InitializeViewModel();
            _realmInstance = ByMeRealmProvider.GetRealm();
            PopulateTitle();
            AddCommand();

            LineDimension.Color = Colors.GetMainColor();

            InitButton();
        }

        private void InitializeViewModel()
        {
            _closeCommand = new Command(_ =>
            {
                if (_isCloseActionEnabled)
                {
                    _isCloseActionEnabled = false;
                    // Only scenario mode raises CloseButtonEvent; outside it, closing just removes
                    // and disposes the page.
                    if (_isScenario)
                    {
                        CloseButtonEvent?.Invoke(this, null);
                    }
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            _acceptCommand = new Command(_ =>
            {
                if (_isAcceptActionEnabled)
                {
                    _isAcceptActionEnabled = false;
                    AcceptButtonEvent?.Invoke(this, null);
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            _model = new DynamicDimmerModel
            {
                TopBarVisibilityMask = (UIMeasure.DeviceType != DeviceType.mobile
                    ? "1000"
                    : "1001") + (_isScenario ? "1" : "0"),
                TopBarSVGLeftImage = "SS_home_close",
                TopBarSVGRightImage = "SS_home_confirm",
                LeftButtonTopBarTapped = _closeCommand,
                RightButtonTopBarTapped = _acceptCommand
            };

            // On MTS devices in scenario mode the accept action also gets an on-screen canvas
            // button, so the title margin is reapplied here. The page width isn't known yet, so
            // any width-based right margin comes out as 0.
            if (_isScenario && UIMeasure.DeviceType.IsMts())
            {
                AcceptButton.IsVisible = true;
                SetTitlePageMargin();
            }

            BindingContext = _model;
        }

        private void PopulateTitle()
        {
            var title = (GetDynamicDimmerSf() as ILocalizeable)?.TryGetLocalizedName();
            if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                // Wraps the name in the Unicode right-to-left embedding and
                // pop-directional-formatting marks, so it renders right to left inside the label.
                title = "\u202B" + title + "\u202C";
            }

            TitlePage.Text = title ?? AppResources.LightDetailsDefaultTitle;
            _model.Title = title ?? AppResources.LightDetailsDefaultTitle;
        }

        private void AddCommand()
        {
            _onOffCommandIconViewModel = IconWidgetConverter.FromISystemFunction(GetDynamicDimmerSf());
            // IsOnOffCommand is set before the view is created with this view model, so the icon
            // behaves as an on/off toggle from the start.
            _onOffCommandIconViewModel.IsOnOffCommand = true;

            _onOffCommandIcon = new IconWidgetView
            {
                ViewModel = _onOffCommandIconViewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TapCmd = new Command( _ => OnOffCommandIconTapped())
            };

            FirstCommand.Children.Add(_onOffCommandIcon);
        }

        private void InitButton()
        {
            // Scenario mode on MTS wires only the accept button and returns. Plain MTS wires only
            // the close button. Other devices rely on the top-bar commands alone.
            if (_isScenario && UIMeasure.DeviceType.IsMts())
            {
                AcceptButton.PaintSurface += AcceptButton_PaintSurface;
                var tap = new TapGestureRecognizer();
                tap.Tapped += AcceptButton_Clicked;
                AcceptButton.GestureRecognizers.Add(tap);
                return;
            }

            if (UIMeasure.DeviceType.IsMts())
            {
                CloseButton.PaintSurface += CloseButton_PaintSurface;
                var tap = new TapGestureRecognizer();
                tap.Tapped += CloseButton_Clicked;
                CloseButton.GestureRecognizers.Add(tap);
            }
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            _closeCommand?.Execute(null);
        }

        private void CloseButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            DrawIcon(e, "SS_home_close");
        }

        private void AcceptButton_Clicked(object sender, EventArgs e)
        {
            // Unlike the close handler, this calls the command without a null check;
            // _acceptCommand is always assigned in InitializeViewModel before this handler is
            // wired.
            _acceptCommand.Execute(null);
        }

        private void AcceptButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            DrawIcon(e, "SS_home_confirm");
        }

        private static void DrawIcon(SKPaintSurfaceEventArgs e, string path)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            // Moves the origin to the canvas centre, so the SVG is drawn around the middle of the
            // button.
            canvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);

            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = e.Info.Height * .28f,
                StrokeJoin = SKStrokeJoin.Round,
                IsAntialias = true,
                IsDither = true
            };

            try
            {
                // The icon size is a fifth of the smaller side; for example, a 100x80 surface
                // gives min(40, 32) = 32.
                var minDim = Math.Min(e.Info.Width / 2.5f, e.Info.Height / 2.5f);

                paint.Color = SKColors.White;
                SkiaUtil.DrawSvg(canvas, paint, path, paint.Color, minDim, e.Info, 0, false);
            }
            finally
            {
                // The finally block frees the native paint object even if SVG drawing throws.
                paint?.Dispose();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscriptions follow page visibility: they are created again on every appearance and
            // disposed on every disappearance, so no notifications or sends happen while the page
            // is hidden.
            SubscribeForChanges();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnSubscribeForChanges();
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);
            // Returning true stops the platform's default back navigation; the close command
            // removes the page itself.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width > 0 && height > 0)
            {
                // Runs only while the model reports IsSizeSetted as false, and only for a positive
                // size. A disposed page has a null _model, so the null-conditional check skips it.
                if (_model?.IsSizeSetted == false)
                {
                    _width = width;
                    _height = height;
                    _model.SetSize(_width, _height);
                    SetTitlePageMargin();
                }
            }
        }

        private void SetTitlePageMargin()
        {
            // The checks run in sequence and the MTS branch comes last, so on an MTS device its
            // symmetric margin overrides any tablet value. For example, a 4:3 tablet in scenario
            // mode that is not MTS, 1000 units wide, gets a right margin of 1000 * 0.09 = 90.
            if (_isScenario || UIMeasure.DeviceType.IsMts())
            {
                if (UIMeasure.DeviceType == DeviceType.tablet4_3)
                {
                    TitlePage.Margin = new Thickness
                    {
                        Left = _model.Margin,
                        Right = _width * 0.09
                    };
                }

                if (UIMeasure.DeviceType == DeviceType.tablet16_9)
                {
                    TitlePage.Margin = new Thickness
                    {
                        Left = _model.Margin,
                        Right = _width * 0.085
                    };
                }

                if (UIMeasure.DeviceType.IsMts())
                {
                    TitlePage.Margin = new Thickness
                    {
                        Left = _model.Margin,
                        Right = _model.Margin
                    };
                }
            }
            else
            {
                TitlePage.Margin = new Thickness
                {
                    Left = _model.Margin
                };
            }
        }

        private void SubscribeForChanges()
        {
            // Realm calls Callback once with the initial results and again after each change to
            // the matching light.
            _dimmerSubscription = Queries.GetDynamicDimmerLightByUid(_realmInstance, _uid)
                .SubscribeForNotifications(Callback);

            _sendPickerValuesSubscription = Observable
                .FromEventPattern<EventArgsPickerDynamicDimmerHue>(h => SliderDynamicDimmerHue.ValueChanging += h,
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

        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // On a notification error, the error is logged and neither the icon nor the slider is
            // updated.
            if (error != null)
            {
                LogBroker.Instance.TraceError(error.Message);
                return;
            }

            // Re-reads a detached copy rather than using the callback's collection, so the states
            // are read outside the notifying realm.
            var sf = GetDynamicDimmerSf();
            var valueIntensity = sf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_Brightness")?.Value;
            var valueMixingHue = sf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_MixingWhiteValue")?.Value;

            UpdateOnOffState(sf);

            // The slider is updated only when both states exist; the on/off icon above is updated
            // either way.
            if (valueIntensity != null && valueMixingHue != null)
            {
                UpdatePickersState(valueIntensity, valueMixingHue);
            }
        }

        private void UpdatePickersState(string intensity, string mixingWhite)
        {
            LogBroker.Instance.TraceDebug($"Received values are {intensity} and {mixingWhite}");
            // A mixing-white value that can't be parsed becomes 0, and that 0 is both shown and
            // stored as the previous value.
            int.TryParse(mixingWhite, out var mixingWhiteIntValue);
            SliderDynamicDimmerHue.WhiteTemperature.SetValue(mixingWhiteIntValue);
            _previousWhiteTemperatureValue = mixingWhiteIntValue;

            var intIntensityValue = 0;
            if (int.TryParse(intensity, out intIntensityValue))
            {
                SliderDynamicDimmerHue.Intensity.SetValue(intIntensityValue);
                // Clamped to at least 1 to match the clamp in SendValues. For example, a received
                // 0 is stored as 1; a slider left at 0 then also sends 1, which matches and is
                // skipped.
                _previousIntensityValue = intIntensityValue <= 0 ? 1 : intIntensityValue;
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Intensity = {intensity} is not a valid value");
            }

            // Slider colours are redrawn on the main thread because this may run off it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SliderDynamicDimmerHue.UpdateSlideColors();
            });
        }

        private void UpdateOnOffState(SystemFunctionData sf)
        {
            _onOffCommandIcon.ViewModel.Update(sf);
        }

        private void OnOffCommandIconTapped()
        {
            var sf = GetDynamicDimmerSf();
            // The icon view model returned by this helper, not the original, is passed with the
            // command.
            var modifiedIcon = Utils.ForceIconUpdateBeforeChangeStatus(_onOffCommandIconViewModel);
            var action = sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
            if (action != null)
            {
                ConnectionSetupService.Instance.SendCommand(modifiedIcon, action, sf.GatewayUid);
            }
        }

        private void SendValues(EventArgsPickerDynamicDimmerHue args)
        {
            var intWhiteTemperature = (int) args.WhiteTemperaturePicker.Value;
            var intIntensity = (int) args.IntensityPicker.Value;

            var sf = GetDynamicDimmerSf();
            var commandMixingWhiteValue =
                sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_MixingWhiteValue".Equals(c.Sfetype));

            var commandBrightness = sf?.Commands?.FirstOrDefault(c => "SFE_Cmd_Brightness".Equals(c.Sfetype));

            // The slider value is shifted down by 260 before sending. For example, a slider value
            // of 300 is sent as "40%", and an intensity of 0 is sent as "1%".
            var whiteTemperature = intWhiteTemperature - 260;
            var intensity = intIntensity <= 0 ? 1 : intIntensity;

            var stringWhiteTemperature = $"{whiteTemperature}%";
            var stringIntensity = $"{intensity}%";

            var gateway =
                ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(
                    g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Philips);

            // With no connected gateway of the matching type, nothing is sent and the previous
            // values stay unchanged.
            if (gateway == null) return;

            var valueList = new List<ActionArgs>();

            if (commandMixingWhiteValue != null && commandBrightness != null)
            {
                // When _isPhilipsHue is set, both values are always sent. Otherwise, only values
                // that differ from the last received or sent ones are sent.
                if (_isPhilipsHue)
                {
                    valueList.Add(commandMixingWhiteValue.Command()(stringWhiteTemperature));
                    valueList.Add(commandBrightness.Command()(stringIntensity));
                }
                else
                {
                    LogBroker.Instance.TraceDebug(
                        $"Previous values are {_previousWhiteTemperatureValue} and {_previousIntensityValue}");

                    if (_previousWhiteTemperatureValue != whiteTemperature)
                    {
                        valueList.Add(commandMixingWhiteValue.Command()(stringWhiteTemperature));
                        _previousWhiteTemperatureValue = whiteTemperature;
                    }

                    if (_previousIntensityValue != intensity)
                    {
                        valueList.Add(commandBrightness.Command()(stringIntensity));
                        _previousIntensityValue = intensity;
                    }
                }
            }

            // Sends even when valueList is empty, for example when a command is missing or neither
            // value changed.
            gateway.SendCommand(valueList);
        }

        private SystemFunctionData GetDynamicDimmerSf()
        {
            var realm = ByMeRealmProvider.GetRealm();
            // Opens a short-lived realm and copies the object out with ToUnmanaged before
            // disposing it, so the result stays readable after the realm closes. The as-cast
            // yields null if the copy isn't a SystemFunctionData.
            var result = Queries.GetDynamicDimmerLightByUid(realm, _uid).FirstOrDefault().ToUnmanaged() as SystemFunctionData;
            realm.TryDispose();
            return result;
        }

        public override void Dispose()
        {
            _realmInstance.TryDispose();
            _onOffCommandIcon.TryDispose();
            _onOffCommandIconViewModel.TryDispose();
            SliderDynamicDimmerHue.TryDispose();

            // The layout is cleared on the main thread because Dispose may be called from
            // elsewhere. Setting _model to null afterwards makes OnSizeAllocated skip its sizing
            // step.
            MainThread.BeginInvokeOnMainThread(() => { MainLayout.Children.Clear(); });
            _model = null;
        }
    }
}
