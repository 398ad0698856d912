/*
 * Loads one clima system function from the Realm database by uid and builds a full-screen
 * absolute-layout page for it. The constructor first picks out the states the device subtype uses
 * and works out the on/off modality strings, then records the starting HVAC mode and builds the
 * widget tree. After that it creates a throttled command channel and subscribes to clima changes,
 * so the state fields must be filled before the layout and the callbacks read them. Commands
 * pushed through the channel run only after a quiet period, so a burst of input becomes one
 * action. A separate one-shot timer clears the slider-editing flag.
 */
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.Log;
using Widgets.BlurView;
using Widgets.Common;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Widgets.TopBar;
using Widgets.ViewModels;
using Realms;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.DataModel;
using ByMeLib;

namespace Widgets.CommonLandscapeView.Clima
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClimaZonePage : ByMeContentPage
    {
        /// <summary>
        /// Used only when the change-over mode is "Dead zone": the on behaviour becomes Economy and
        /// the off behaviour becomes Comfort, whatever modality is stored for the clima.
        /// </summary>
        private const OnOffModality DeadzoneOnModality = OnOffModality.Economy;
        private const OnOffModality DeadzoneOffModality = OnOffModality.Comfort;
        /// <summary>
        /// Throttle window for queued commands; an action runs only once 500 ms pass with no newer
        /// action queued.
        /// </summary>
        private const int TimeOutInMillisBeforeDoAction = 500;
        /// <summary>
        /// Static, so a single value is shared by every instance of this page rather than held per
        /// page.
        /// </summary>
        public static bool LongTouchActive { set; get; }
        private readonly string _climaUid;

        private readonly BaseViewModel _viewModel;
        private bool _isCloseButtonAlreadyClicked;
        private bool _isAcceptButtonAlreadyClicked;
        private bool _isClimaRegulator;
        private bool _isMitsubishi;
        private bool _isVimcoal;
        private bool _isDaikin;
        private bool _isLg;
        private bool _isFanSpeedStateEnabled;
        private bool _isFanSpeed3VStateEnabled;
        private bool _isHVACModeStateEnabled;
        private bool _isVaneStateEnabled;
        /// <summary>
        /// HVAC mode value captured once in the constructor; it stays null when the clima is
        /// missing or has no HVAC mode state.
        /// </summary>
        private string _isFirstHvacModeValue;
        private readonly bool _isScenario;
        private double _width;
        private double _height;
        private AbsoluteLayout _mainLayout;
        private AbsoluteLayout _layout;
        private BoxView _layoutLine;
        private BoxView _topDarkWindow;
        private BlurredBackground _blurredBackground;
        private HtmlFormattedLabel _titleLabel;
        private Label _modeTitleLabel;
        private Label _modeLabel;
        private Label _durationTitleLabel;
        private Label _durationLabel;
        private Label _editButtonLabel;
        private Label _changePositionButtonLabel;
        private Label _onOffButtonLabel;
        private Label _fanSpeedLabel;
        private Label _temperatureTitleLabel;
        private Label _temperatureLabel;
        private Label _errorLabel;
        private CircularButton _workingModeButton;
        private CircularButton _overModeButton;
        private CircularButton _outStatusButton;
        private CircularButton _editButton;
        private CircularButton _changePositionButton;
        private CircularButton _onOffButton;
        private CircularButton _minusButton;
        private CircularButton _plusButton;
        private CircularButton _autoFanButton;
        private CircularButton _plusFanButton;
        private CircularButton _minusFanButton;
        private CircularButton _midSeasonModeButton;
        private PortraitCircularButton _minusButtonPortrait;
        private PortraitCircularButton _plusButtonPortrait;
        private PortraitCircularButton _autoFanButtonPortrait;
        private PortraitCircularButton _plusFanButtonPortrait;
        private PortraitCircularButton _minusFanButtonPortrait;
        private CloseButton _closeButton;
        private AcceptButton _acceptButton;
        private HorizontalSliderWidget _temperatureSlider;
        private HorizontalSliderWidget _fanSpeedSlider;
        private TopBar.TopBar _topBar;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        private IDisposable _climaSubscription;
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;
        private SystemFunctionData _climaData;
        private ClimaOnOffModalityData _onOffMode;
        /// <summary>
        /// Names of OnOffModality members, produced by InitOnOffModality; they stay null if the
        /// clima uid is not found.
        /// </summary>
        private string _offModality;
        private string _onModality;
        /// <summary>
        /// Filled from the OnBehaviour/OffBehaviour states only while the centralized subscription
        /// exists; empty string when the state is absent.
        /// </summary>
        private string _offModalityCentralized;
        private string _onModalityCentralized;
        /// <summary>
        /// Each state below is the first entry of the clima's States with the matching Sfetype, or
        /// null when there is none or the subtype rules exclude it.
        /// </summary>
        private StateSFData _outStatusMode;
        private StateSFData _hvacMode;
        private StateSFData _changeOverMode;
        private StateSFData _workingMode;
        private StateSFData _fanSpeed3V;
        private StateSFData _fanSpeed;
        private StateSFData _fanMode;
        private StateSFData _temperatureSf;
        private StateSFData _setPointSf;
        private StateSFData _extTempSf;
        private StateSFData _timedManualSf;
        private StateSFData _error;
        private StateSFData _errorCode;
        private StateSFData _vane;
        private StateSFData _midSeasonMode;
        /// <summary>
        /// Besides holding the subscription, this doubles as a "timer running" marker:
        /// StartEnableTimer refuses to start while it is non-null.
        /// </summary>
        private IDisposable _disableDelayDisposable;
        private IDisposable _realmSub;
        private IDisposable _sliderButtonHandlerSub;
        /// <summary>
        /// Every pushed action is throttled in InitSendCommandHandler; only the latest one in a
        /// burst is invoked.
        /// </summary>
        private Subject<Action> _sendCommandHandler;
        private readonly SliderButtonHandler _sliderButtonHandler;
        private double _currTempSetPoint;
        private readonly Realm _realm;
        private bool _isChangingSliderTemp;
        private bool _isStoppingLongPress;

        public ClimaZonePage(string uid, bool isScenario)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new BaseViewModel();

            _realm = ByMeRealmProvider.GetRealm();
            _climaUid = uid;
            _isScenario = isScenario;

            _sliderButtonHandler = new SliderButtonHandler();

            // Must run before the next line, because it is what sets _hvacMode.
            InitClimaComponents();
            _isFirstHvacModeValue = _hvacMode?.Value;

            InitWidgetLayout();
            InitSendCommandHandler();
            //subscribe realmClima
            _climaSubscription = Queries.GetClimas(_realm).SubscribeForNotifications(ClimaCallBack);
        }

        private void InitClimaComponents()
        {
            // When no clima has this uid, everything returns early: flags stay false, state fields
            // stay null, and InitOnOffModality is skipped, so the modality strings stay null.
            _climaData = Queries.GetClimaByUid(_realm, _climaUid);

            if (_climaData == null)
            {
                return;
            }

            _onOffMode = Queries.GetClimaOnOffModalityDataByUid(_realm, _climaUid);
            // Subtype flags come from exact, case-sensitive string matches on Sstype; an unknown
            // subtype leaves all four flags false.
            _isClimaRegulator = _climaData.Sstype == "SS_Clima_Control";
            _isMitsubishi = _climaData.Sstype == "SS_Clima_Mitsubishi" || _climaData.Sstype == "SS_Clima_MitsubishiNoFan";
            _isDaikin = _climaData.Sstype == "SS_Clima_Daikin" || _climaData.Sstype == "SS_Clima_DaikinVRV";
            _isLg = _climaData.Sstype == "SS_Clima_LG";

            _outStatusMode = _climaData.States.FirstOrDefault(s => "SFE_State_OutStatus".Equals(s.Sfetype));
            _changeOverMode = _climaData.States.FirstOrDefault(s => "SFE_State_ChangeOverMode".Equals(s.Sfetype));
            _hvacMode = _climaData.States.FirstOrDefault(s => "SFE_State_HVACMode".Equals(s.Sfetype));
            _extTempSf = _climaData.States.FirstOrDefault(s => "SFE_State_ExternalTemperature".Equals(s.Sfetype));
            _timedManualSf = _climaData.States.FirstOrDefault(s => "SFE_State_TimedManual".Equals(s.Sfetype));
            _error = _climaData.States.FirstOrDefault(s => "SFE_State_Error".Equals(s.Sfetype));
            _errorCode = _climaData.States.FirstOrDefault(s => "SFE_State_ErrorCode".Equals(s.Sfetype));
            _midSeasonMode = _climaData.States.FirstOrDefault(s => "SFE_State_MidSeason".Equals(s.Sfetype));

            // Mitsubishi and Daikin VRV expose a single Vane state, whose Enable flag decides
            // whether vanes are shown as enabled.
            if (_isMitsubishi ||
                (_isDaikin && _climaData.Sstype == "SS_Clima_DaikinVRV"))
            {
                _vane = _climaData.States.FirstOrDefault(s => "SFE_State_Vane".Equals(s.Sfetype));
                _isVaneStateEnabled = _vane?.Enable == true;
            }
            else if (_isDaikin && _climaData.Sstype == "SS_Clima_Daikin")
            {
                // Plain Daikin has no Vane state; vanes count as enabled if either the horizontal
                // or the vertical swing state is enabled.
                var isVaneEnabled = _climaData.States.Where(s => "SFE_State_HorizontalSwing".Equals(s.Sfetype) || "SFE_State_VerticalSwing".Equals(s.Sfetype));
                _isVaneStateEnabled = isVaneEnabled != null && isVaneEnabled.Any(s => s.Enable == true);
            }
            else if (_isLg)
            {
                // LG spreads vane control over four swing/swirl states; any one being enabled is
                // enough.
                var isVaneEnabled = _climaData.States.Where(s => "SFE_State_VanesLRSwing".Equals(s.Sfetype) ||
                                                 "SFE_State_VanesUDSwing".Equals(s.Sfetype) ||
                                                 "SFE_State_VanesLRSwirl".Equals(s.Sfetype) ||
                                                 "SFE_State_VanesUDSwirl".Equals(s.Sfetype));

                _isVaneStateEnabled = isVaneEnabled != null && isVaneEnabled.Any(s => s.Enable == true);
            }

            _isHVACModeStateEnabled = _hvacMode?.Enable == true;

            // Only regulators have a working mode. A change-over value of exactly "Heating"
            // selects the heat state; any other value, including a missing change-over state,
            // selects the cool state.
            _workingMode = _isClimaRegulator
                                  ? _changeOverMode?.Value == "Heating"
                                      ? _climaData.States.FirstOrDefault(s => "SFE_State_WorkingModeHeat".Equals(s.Sfetype))
                                      : _climaData.States.FirstOrDefault(s => "SFE_State_WorkingModeCool".Equals(s.Sfetype))
                                  : null;

            _fanSpeed3V = _isClimaRegulator
                                ? null
                                : _climaData.States.FirstOrDefault(s => "SFE_State_FanSpeed3V".Equals(s.Sfetype));
            _fanSpeed = _isClimaRegulator
                                ? null
                                : _climaData.States.FirstOrDefault(s => "SFE_State_FanSpeed".Equals(s.Sfetype));

            _isFanSpeedStateEnabled = _fanSpeed?.Enable == true;
            _isFanSpeed3VStateEnabled = _fanSpeed3V?.Enable == true;

            // Fan mode is looked up only for non-regulators with at least one enabled fan-speed
            // state, e.g. FanSpeed3V enabled and FanSpeed disabled still loads it.
            _fanMode = _isClimaRegulator
                               ? null
                               : _isFanSpeedStateEnabled || _isFanSpeed3VStateEnabled
                                 ? _climaData.States.FirstOrDefault(s => "SFE_State_FanMode".Equals(s.Sfetype))
                                 : null;

            // Regulators read water temperature and setpoint; every other subtype reads ambient
            // ones.
            _temperatureSf = _isClimaRegulator
                ? _climaData.States.FirstOrDefault(s => "SFE_State_WaterTemperature".Equals(s.Sfetype))
                : _climaData.States.FirstOrDefault(s => "SFE_State_AmbientTemperature".Equals(s.Sfetype));

            _setPointSf = _isClimaRegulator
                              ? _climaData.States.FirstOrDefault(s => "SFE_State_WaterSetpoint".Equals(s.Sfetype))
                              : _climaData.States.FirstOrDefault(s => "SFE_State_AmbientSetpoint".Equals(s.Sfetype));


            InitOnOffModality();
        }

        private void InitOnOffModality()
        {
            // Dead zone overrides any stored on/off modality: on is always Economy and off is always
            // Comfort in that change-over mode.
            if (_changeOverMode?.Value == "Dead zone")
            {
                _offModality = DeadzoneOffModality.ToString();
                _onModality = DeadzoneOnModality.ToString();
            }
            else if (_onOffMode != null)
            {
                // Stored modalities are integers cast to the enum, so a value of 2 becomes the
                // name of whichever OnOffModality member has value 2.
                _offModality = ((OnOffModality)_onOffMode.OffModality).ToString();
                _onModality = ((OnOffModality)_onOffMode.OnModality).ToString();
            }
            else
            {
                // Without stored data, a regulator defaults to Off and any other clima to
                // Protection, with Auto as the on behaviour in both cases.
                _offModality = _isClimaRegulator ? nameof(OnOffModality.Off) : nameof(OnOffModality.Protection);
                _onModality = nameof(OnOffModality.Auto);
            }

            if (ClimaHelper.IsCentralizedClimaAllowed(_climaData))
            {
                // Watches only the row with this clima's uid; OnChangeStatus refreshes the
                // centralized on/off behaviours on each notification.
                _realmSub = _realm.All<SystemFunctionData>().Where(x => x.Uid == _climaData.Uid).SubscribeForNotifications(OnChangeStatus);
            }
        }

        private void OnChangeStatus(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // A notification that carries an error is ignored, so the last centralized values stay
            // in place.
            if (error != null)
                return;

            // Missing row or missing state both give "", never null.
            _onModalityCentralized = sender.FirstOrDefault()?.States.FirstOrDefault(x => x.Sfetype == "SFE_State_OnBehaviour")?.Value ?? "";
            _offModalityCentralized = sender.FirstOrDefault()?.States.FirstOrDefault(x => x.Sfetype == "SFE_State_OffBehaviour")?.Value ?? "";
        }

        private void InitSendCommandHandler()
        {
            _sendCommandHandler = new Subject<Action>();
            // Throttle drops earlier actions. For example, actions pushed at 0, 200 and 400 ms
            // leave only the third, which runs near 900 ms on the timer's thread rather than the
            // caller's. Errors and completion are swallowed.
            _sliderButtonHandlerSub = _sendCommandHandler.Throttle(TimeSpan.FromMilliseconds(TimeOutInMillisBeforeDoAction)).Subscribe(
                action =>
                {
                    action?.Invoke();
                },
                error =>
                {
                },
                () =>
                {
                });
        }

        /// <summary>
        /// One-shot delay that clears _isChangingSliderTemp. If a timer is already pending, the
        /// call returns without restarting it, so the first start decides the deadline:
        /// StartEnableTimer(1000) at t=0 and again at t=500 still clears the flag at t=1000.
        /// </summary>
        private void StartEnableTimer(int timeInMillis)
        {
            try
            {
                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [StartEnableTimer] PRE - _disableDelayDisposable is null? {_disableDelayDisposable == null}");
                if (_disableDelayDisposable != null)
                {
                    return;
                }


                Action setIntervalForEnableValueChanges = () =>
                {
                    LogBroker.Instance.TraceDebug($"[ClimaZonePage] [StartEnableTimer] [TIMER] _isChangingSliderTemp = false");
                    _isChangingSliderTemp = false;
                    // Disposing on the first tick is what turns the repeating Interval into a
                    // single firing, and resetting to null lets a later StartEnableTimer start a
                    // new one.
                    _disableDelayDisposable.TryDispose();
                    _disableDelayDisposable = null;
                };

                IObservable<long> closeTextSizeTimeForLang = Observable.Interval(TimeSpan.FromMilliseconds(timeInMillis));
                _disableDelayDisposable = closeTextSizeTimeForLang.Subscribe(
                    _ =>
                    {
                        setIntervalForEnableValueChanges();
                    });

                LogBroker.Instance.TraceDebug($"[ClimaZonePage] [StartEnableTimer] POST");
            }
            catch (Exception e)
            {
                // Failures are only logged by message; the flag is then left as it was.
                LogBroker.Instance.TraceError(e.Message);
            }
        }

        /// <summary>
        /// Cancels a pending timer without clearing _isChangingSliderTemp, so the flag keeps its
        /// current value until something else resets it.
        /// </summary>
        private void EndEnableTimer()
        {
            LogBroker.Instance.TraceDebug("[ClimaZonePage] [EndEnableTimer] STOP TIMER");
            _disableDelayDisposable.TryDispose();
            _disableDelayDisposable = null;
        }

        private void InitWidgetLayout()
        {
            // InitLayout fills _mainLayout with the background and panel before the other Init
            // methods run.
            _mainLayout = new AbsoluteLayout();

            InitLayout();

            InitTopBar();
            InitLabels();
            InitButtons();

            InitAllowMultipleTouchInMinusPlusButton();

            InitSliders();

            Content = _mainLayout;
            // Added last, so this dark box sits above every other child of the absolute layout,
            // which draws later children on top.
            _mainLayout.Children.Add(_topDarkWindow);
        }

        private void InitLayout()
        {
            // Dark overlay spanning the whole page; its proportional bounds are set at the end of
            // InitLayout.
            _topDarkWindow = new BoxView { BackgroundColor = UIHelper.DarkGray, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            _blurredBackground = new BlurredBackground { IsUseCachedScreen = false };
            var boxView = new BoxView { Style = UIHelper.BoxViewBackGroundStyle };
            _layout = new AbsoluteLayout { BackgroundColor = UIHelper.DarkGray };
            _layoutLine = new BoxView { Color = Colors.GetMainColor() };

            _mainLayout.Children.Add(_blurredBackground);
            _mainLayout.Children.Add(boxView);
            _mainLayout.Children.Add(_layout);
            _mainLayout.Children.Add(_layoutLine);

            // Landscape devices show the blurred full-screen background with the panel and accent
            // line at UIMeasure bounds. Other devices only size the panel to fill the page, while
            // the blur, background box and line keep default bounds.
            if (DeviceTypeExtension.IsLandscapeDevice(UIMeasure.DeviceType))
            {
                AbsoluteLayout.SetLayoutFlags(_layout, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(_blurredBackground, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(boxView, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(_layoutLine, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(_layout, UIMeasure.Partial5);
                AbsoluteLayout.SetLayoutBounds(_blurredBackground, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutBounds(boxView, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutBounds(_layoutLine, UIMeasure.PartialLine5);
            }
            else
            {
                AbsoluteLayout.SetLayoutFlags(_layout, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(_layout, new Rectangle(0, 0, 1, 1));
            }

            // Proportional (0, 0, 1, 1) bounds make the overlay cover the full page in either
            // orientation.
            AbsoluteLayout.SetLayoutFlags(_topDarkWindow, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_topDarkWindow, new Rectangle(0, 0, 1, 1));
        }
    }
}
