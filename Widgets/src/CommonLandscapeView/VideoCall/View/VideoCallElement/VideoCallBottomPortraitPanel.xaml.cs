/*
 * Builds the bottom control panel of a video call in portrait layout: a grid whose row 1 holds the
 * command icons chosen by the call category, and whose rows 2 and 3 hold brightness and contrast
 * sliders. InitGrid sizes the grid and creates the sliders, then InitCommands places the icons for
 * RightPanelCategory, and favourites from the base panel fill the slots after them. OnAppearing
 * hooks the button, slider and status handlers and asks the connection service for the current
 * status, whose reply moves the sliders; OnDisappearing unhooks them and resets the buttons. Two
 * round buttons switch the lower rows between favourites and sliders, and icon taps raise the
 * panel's events or send commands. The call uid read once in the constructor keys every status
 * request and slider command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using SkiaSharp;
using Xamarin.Forms;
using Comm.Common;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using Widgets.SimpleSlider;
using ByMeLib.ExtensionsAndUtils;
using Newtonsoft.Json;
using SkiaSharp.Views.Forms;
using Widgets.CustomButton;
using Comm.IPConnector;
using Realms;
using MainThread = Xamarin.Essentials.MainThread;
using Preferences = Xamarin.Essentials.Preferences;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    public partial class VideoCallBottomPortraitPanel : VideoCallPanel
    {
        /// <summary>
        /// Backing store for ItemTappedCommand; it defaults to null and is only stored and read
        /// here.
        /// </summary>
        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create("ItemTappedCommand", typeof(ICommand), typeof(VideoCallBottomPortraitPanel),
                null, BindingMode.OneWay);

        /// <summary>
        /// True while the menu button is in its open state, with the yellow "piu" icon.
        /// CircularButton_Tapped flips it and ResetPanel clears it.
        /// </summary>
        private bool IsPanelOpen;
        /// <summary>
        /// True while the settings button shows the sliders in place of the lower rows. Its value
        /// before the toggle is what SendButtonTappedEvent receives.
        /// </summary>
        public bool ViewSettingsSlider;
        public bool IsSettingPanelVisible;
        /// <summary>
        /// Subscription of the timer that returns the door opener icon to its idle colours. Null
        /// means no reset is pending, and DoorOpenerAction only starts a timer in that case.
        /// </summary>
        private IDisposable _setDoorOpenerNotActiveActionDisposable;
        /// <summary>
        /// Uid of the first call record found when the panel was built. It is null when the Realm
        /// holds no call, and then every status lookup and slider command uses a null uid.
        /// </summary>
        private readonly string _callItem;
        private readonly SKColor _darkColorIcon;
        private readonly SKColor _lightColorIcon;
        /// <summary>
        /// Sliders take 80% of the device width and 7% of its height, e.g. a 400 x 800 device gives
        /// 320 x 56.
        /// </summary>
        private readonly double _sliderWidth;
        private readonly double _sliderHeight;
        private IconWidgetView _closeCallIcon;
        private IconWidgetView _acceptCallIcon;
        private IconWidgetView _closeMicIcon;
        private IconWidgetView _firstIcon;
        private IconWidgetView _secondIcon;
        private IconWidgetView _thirdIcon;
        /// <summary>
        /// Both sliders are created in AddSettingsCommand, so InitGrid must have run before
        /// OnAppearing hooks their ValueChanged events.
        /// </summary>
        private HorizontalSliderWidget LightSlider;
        private HorizontalSliderWidget ContrastSlider;

        public event EventHandler<Widgets.VideoCallElement.PanelEventArgs> ButtonSettingsTapped;

        /// <summary>
        /// idSfPlate defaults to an empty string and is passed on to the base Init together with
        /// the menu button and the grid.
        /// </summary>
        public VideoCallBottomPortraitPanel(string idSfPlate = "")
        {
            _darkColorIcon = UIHelper.IconDarkSvg.ToSKColor();
            _lightColorIcon = UIHelper.IconLightSvg.ToSKColor();
            _yellowColor = UIHelper.Yellow;
            _greyColor = UIHelper.DarkGray;
            _sliderWidth = UIMeasure.DeviceWidth * 0.8;
            _sliderHeight = UIMeasure.DeviceHeight * 0.07;
            // InitializeComponent has to come first because Init receives CircularButton and Grid,
            // which the XAML creates.
            InitializeComponent();
            Init(CircularButton, Grid, idSfPlate);
            IsPanelOpen = false;
            CircularButton.IconCategory = "SS_system bar_meno";
            CircularButtonSettings.IconCategory = "SS_list_calibra";

            // The Realm is opened only to read the first call's uid and is disposed straight
            // after.
            var realm = ByMeRealmProvider.GetRealm();
            _callItem = realm.GetCalls().FirstOrDefault()?.Uid;
            realm.TryDispose();
        }

        #region Properties

        public string CalledPlateLabel { get; set; }

        public event EventHandler<EventArgs> AcceptCall;
        public event EventHandler<EventArgs> CloseCall;
        public event EventHandler<EventArgs> WatchIntercom;
        public event EventHandler<EventArgs> CloseMic;
        public event EventHandler<EventArgs> FirstActionIcon;
        public event EventHandler<EventArgs> SecondActionIcon;
        public event EventHandler<EventArgs> ThirdActionIcon;

        public IconWidgetView DoorOpenerIcon { get; set; }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public static readonly BindableProperty RightPanelCategoryProperty = BindableProperty.Create(
            propertyName: nameof(RightPanelCategory),
            returnType: typeof(OutgoingCategory),
            declaringType: typeof(VideoCallBottomPortraitPanel),
            defaultValue: OutgoingCategory.NoCall,
            defaultBindingMode: BindingMode.OneWay);

        public OutgoingCategory RightPanelCategory
        {
            get => (OutgoingCategory)GetValue(RightPanelCategoryProperty);
            set => SetValue(RightPanelCategoryProperty, value);
        }

        public static readonly BindableProperty CanOpenPannelProperty = BindableProperty.Create(
            propertyName: nameof(CanOpenPannel),
            returnType: typeof(bool),
            declaringType: typeof(VideoCallBottomPortraitPanel),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay, propertyChanged: OnCanOpenPannel);

        /// <summary>
        /// Shows or hides the menu button whenever CanOpenPannel changes. InitCommands hides the
        /// button directly, and that does not change this property.
        /// </summary>
        private static void OnCanOpenPannel(BindableObject bindable, object oldValue, object newValue)
        {
            ((VideoCallBottomPortraitPanel)bindable).CircularButton.IsVisible = (bool)newValue;
        }

        public bool CanOpenPannel
        {
            get => (bool)GetValue(CanOpenPannelProperty);
            set => SetValue(CanOpenPannelProperty, value);
        }

        public static readonly BindableProperty ViewSettingsPanelProperty = BindableProperty.Create(
            propertyName: nameof(ViewSettingsPanel),
            returnType: typeof(bool),
            declaringType: typeof(VideoCallBottomPortraitPanel),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay, propertyChanged: OnViewSettingsPanel);

        /// <summary>
        /// Shows or hides the settings button whenever ViewSettingsPanel changes. InitCommands also
        /// sets the button's visibility directly from the call category.
        /// </summary>
        private static void OnViewSettingsPanel(BindableObject bindable, object oldValue, object newValue)
        {
            ((VideoCallBottomPortraitPanel)bindable).CircularButtonSettings.IsVisible = (bool)newValue;
        }

        public bool ViewSettingsPanel
        {
            get => (bool)GetValue(ViewSettingsPanelProperty);
            set => SetValue(ViewSettingsPanelProperty, value);
        }

        #endregion

        /// <summary>
        /// Each call adds the handlers again, so it must be paired with OnDisappearing. Two calls
        /// in a row would run each tap and status handler twice.
        /// </summary>
        public void OnAppearing()
        {
            CircularButton.Tapped += CircularButton_Tapped;
            CircularButtonSettings.Tapped += CircularButtonSettings_Tapped;

            LightSlider.ValueChanged += BrightnessChanged;
            ContrastSlider.ValueChanged += ContrastChanged;

            var realm = ByMeRealmProvider.GetRealm();
            var systemFunctionData = realm.GetSystemFunctionDataByUid(_callItem);
            // Asks for the current brightness and contrast. The answer comes back through
            // OnGetStatus, which moves the sliders.
            ConnectionSetupService.Instance.GetStatus(systemFunctionData);
            IPConnectorBroker.Instance.OnGetStatus += OnGetStatus;
            realm.TryDispose();
        }

        /// <summary>
        /// Removes every handler that OnAppearing added, then puts both round buttons and the
        /// sliders back to their closed state.
        /// </summary>
        public void OnDisappearing()
        {
            CircularButton.Tapped -= CircularButton_Tapped;
            CircularButtonSettings.Tapped -= CircularButtonSettings_Tapped;

            LightSlider.ValueChanged -= BrightnessChanged;
            ContrastSlider.ValueChanged -= ContrastChanged;
            IPConnectorBroker.Instance.OnGetStatus -= OnGetStatus;

            ResetPanel();
        }

        public void Init()
        {
            // InitCommands is not awaited here, so favourites added through AddFavourites may
            // reach the grid after Init returns.
            InitGrid();
            InitCommands();
        }

        public void InitGrid()
        {
            
            // The grid is emptied and rebuilt. Rows 0 and 5 get zero height and rows 1 to 4 get
            // 0.2475 star each, so each of those four rows takes a quarter of the height. The loop
            // writes fixed indices up to 5, so the XAML grid must define at least six rows.
            if (Grid != null)
            {
                Grid.Children.Clear();
                var rowDefinitions = new GridLength[Grid.RowDefinitions.Count];
                for (var i = 0; i < rowDefinitions.Length; i++)
                {
                    rowDefinitions[i] = new GridLength();
                    rowDefinitions[0] = new GridLength(0, GridUnitType.Star);
                    rowDefinitions[1] = rowDefinitions[2] = rowDefinitions[3] = rowDefinitions[4] = new GridLength(0.2475, GridUnitType.Star);
                    rowDefinitions[5] = new GridLength(0, GridUnitType.Star);
                    
                }
                for (var i = 0; i < Grid.RowDefinitions.Count; i++)
                {
                    Grid.RowDefinitions[i].Height = rowDefinitions[i];
                }
                
                
                // Columns 0 and 4 get 0.02 star and columns 1 to 3 get 0.32 star each. The stars
                // add up to 1.0, so each icon column is 32% of the width with a 2% margin on each
                // side. At least five column definitions are needed.
                var columnDefinitions = new GridLength[Grid.ColumnDefinitions.Count];
                for (var i = 0; i < columnDefinitions.Length; i++)
                {
                    columnDefinitions[i] = new GridLength();
                    columnDefinitions[0] = columnDefinitions[4] = new GridLength(0.02, GridUnitType.Star);
                    columnDefinitions[1] = columnDefinitions[2] = columnDefinitions[3] = new GridLength(0.32, GridUnitType.Star);
                }
                for (var i = 0; i < Grid.ColumnDefinitions.Count; i++)
                {
                    Grid.ColumnDefinitions[i].Width = columnDefinitions[i];
                }
            }
            // The sliders are created again after the clear, and they replace the field references
            // the slider handlers use.
            AddSettingsCommand();
        }

        /// <summary>
        /// The menu button always starts hidden. The settings button is shown only for the two
        /// plate categories, since only those have sliders to adjust. Categories with no case here,
        /// such as NoCall, add no icons.
        /// </summary>
        public async Task InitCommands()
        {
            CircularButton.IsVisible = false;
            CircularButtonSettings.IsVisible = RightPanelCategory == OutgoingCategory.IncomingCallPlate ||
                                               RightPanelCategory == OutgoingCategory.OutgoingCallPlate;
            switch (RightPanelCategory)
            {
                case OutgoingCategory.IncomingCall:
                case OutgoingCategory.IncomingCallPlate:
                case OutgoingCategory.OutgoingCallPlate:
                    await AddCommandForCategoryAsync(RightPanelCategory);
                    break;
                case OutgoingCategory.OutgoingCallIntercom:
                case OutgoingCategory.OutgoingCallPorter:
                    AddCommandIntercom();
                    break;
                case OutgoingCategory.OutgoingCallCamera:
                    AddCommandOutgoingCallCamera();
                    break;
                
            }
        }

        /// <summary>
        /// Fixed icons for each category: IncomingCall puts close in column 1 and accept in column
        /// 2. IncomingCallPlate adds the door opener in column 3. OutgoingCallPlate puts a watch
        /// key in column 1 and the door opener in column 2. The favourites come after these, and
        /// AddItemFavouriteGrid's offsets of 3 and 2 match these icon counts.
        /// </summary>
        private async Task AddCommandForCategoryAsync(OutgoingCategory category)
        {
            switch (category)
            {
                case OutgoingCategory.IncomingCall:
                    CreateCloseCallIcon();
                    CreateAcceptCallIcon();
                    break;
                case OutgoingCategory.IncomingCallPlate:
                    CreateCloseCallIcon();
                    CreateAcceptCallIcon();
                    CreateDoorOpenerIcon(3);
                    break;
                case OutgoingCategory.OutgoingCallPlate:
                    CreateAcceptCallIcon(position: 1, isOutgoingCallPlate: true);
                    CreateDoorOpenerIcon(2);
                    break;
            }
            await AddFavourites();
        }

        private void CreateCloseCallIcon()
        {
            var closeCallCommandVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.CommandOutCall })
            {
                Title = AppResources.CloseCallCommandTitle
            };

            // Tapping awaits CloseCallAction, which rebuilds the grid for the current category and
            // then raises CloseCall.
            _closeCallIcon = new IconWidgetView
            {
                ViewModel = closeCallCommandVm,
                TapCmd = new Command(async _ => await CloseCallAction()),
            };

            AddItemGrid(_closeCallIcon, 1);
        }

        /// <summary>
        /// For an outgoing plate call, the same slot holds a watch-key icon in place of accept.
        /// Both tap into AcceptCallAction, which picks what replaces the icon from
        /// RightPanelCategory.
        /// </summary>
        private void CreateAcceptCallIcon(int position = 2, bool isOutgoingCallPlate = false)
        {
            IconWidgetViewModel acceptCallVm;
            if (isOutgoingCallPlate)
            {
                acceptCallVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.WatchKey })
                {
                    Title = AppResources.WatchKey
                };
            }
            else
            {
                acceptCallVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.CommandInCall })
                {
                    Title = AppResources.AcceptCallCommandTitle
                };
            }
            _acceptCallIcon = new IconWidgetView
            {
                ViewModel = acceptCallVm,
                TapCmd = new Command(_ => AcceptCallAction()),
            };

            AddItemGrid(_acceptCallIcon, position);
        }

        private void CreateDoorOpenerIcon(int position = 3)
        {
            // The door opener uses a plain circular view model that starts NotActive.
            // DoorOpenerAction changes its colours directly while the open command is sent.
            var doorOpenerVm = new IconWidgetViewModel
            {
                Title = AppResources.DoorOpenerCommandTitle,
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SFE_apriporta"
            };

            DoorOpenerIcon = new IconWidgetView
            {
                ViewModel = doorOpenerVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true,
            };
            DoorOpenerIcon.TapCmd = new Command(_ => DoorOpenerAction());
            AddItemGrid(DoorOpenerIcon, position);
        }

        private void AddCommandOutgoingCallCamera()
        {
            IconWidgetViewModel playViewModel;
            // An existing first icon's view model is reused, so its state survives a rebuild such
            // as CloseCallAction. The cast throws if that view model is not a
            // CommandItemViewModel.
            if (_firstIcon != null)
            {
                playViewModel = (CommandItemViewModel) _firstIcon.ViewModel;
            }
            else
            {
                playViewModel = new CommandItemViewModel(new CommandItemModel
                    {CommandCategory = (int) CommandModelCategory.PlayCamera})
                {
                    Title = AppResources.SequenceKey
                };
            }

            _firstIcon = new IconWidgetView
            {
                ViewModel = playViewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Tapping the first icon only raises FirstActionIcon, and the page decides what
            // playing does.
            _firstIcon.TapCmd = new Command(FirstIconTapped);
            AddItemGrid(_firstIcon, 1);

            var fullScreenVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.FitCamera })
            {
                Title = AppResources.FitKey
            };

            // The second icon toggles its own active look in SecondIconTapped before raising
            // SecondActionIcon.
            _secondIcon = new IconWidgetView
            {
                ViewModel = fullScreenVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TapCmd = new Command(() => SecondIconTapped())
            };
            AddItemGrid(_secondIcon, 2);

            var settingVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.Setup })
            {
                Title = AppResources.SetupKey
            };
            
            _thirdIcon = new IconWidgetView
            {
                ViewModel = settingVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The third icon is the setup key. ThirdIconTapped shows the sliders for camera calls.
            _thirdIcon.TapCmd = new Command(() => ThirdIconTapped());

            AddItemGrid(_thirdIcon, 3);
        }

        /// <summary>
        /// Intercom and porter calls get a single call icon in column 1. Its tap goes through
        /// AcceptCallAction like an incoming accept.
        /// </summary>
        private void AddCommandIntercom()
        {
            var callCommandVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int) CommandModelCategory.CommandInCall})
            {
                Title = AppResources.CallKey
            };
            _acceptCallIcon = new IconWidgetView
            {
                ViewModel = callCommandVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _acceptCallIcon.TapCmd = new Command(_ => AcceptCallAction());
            AddItemGrid(_acceptCallIcon, 1);
        }

        /// <summary>
        /// Both sliders run from 0 to 100 in steps of 1. They sit in rows 2 and 3, spanning columns
        /// 1 to 3, and stay hidden until the settings button or the camera setup icon shows them.
        /// </summary>
        private void AddSettingsCommand()
        {
            LightSlider = new HorizontalSliderWidget
            {
                MaxStepValue = 100,
                MinStepValue = 0,
                MaxValue = 100,
                MinValue = 0,
                SetPointStep = 1,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                AutomationId = "LightSlider"
            };

            ContrastSlider = new HorizontalSliderWidget()
            {
                MaxStepValue = 100,
                MinStepValue = 0,
                MaxValue = 100,
                MinValue = 0,
                SetPointStep = 1,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                AutomationId = "ContrastSlider"
            };

            LightSlider.SvgPath = "SS_State_Device_Brightness";
            ContrastSlider.SvgPath = "SS_State_Device_Contrast";

            Grid.Children.Add(LightSlider, 1, 2);
            Grid.SetColumnSpan(LightSlider, 3);
            Grid.Children.Add(ContrastSlider, 1, 3);
            Grid.SetColumnSpan(ContrastSlider, 3);

            LightSlider.WidthRequest = _sliderWidth;
            LightSlider.HeightRequest = _sliderHeight;
            ContrastSlider.WidthRequest = _sliderWidth;
            ContrastSlider.HeightRequest = _sliderHeight;
            LightSlider.IsVisible = false;
            ContrastSlider.IsVisible = false;
        }

        /// <summary>
        /// Icons always go into row 1. nItem is the column, so positions 1 to 3 are the three icon
        /// columns between the margins.
        /// </summary>
        private void AddItemGrid(IconWidgetView widgetView, int nItem)
        {
            Grid.Children.Add(widgetView, nItem, 1);
        }

        /// <summary>
        /// Any GetStatus response is handled, whatever the call it belongs to. A reply that is not
        /// a GetStatusResponse, or whose Result is null, is ignored. Each contrast or brightness
        /// element is posted to the main thread and all other element types are skipped.
        /// </summary>
        private void OnGetStatus(object sender, EventArgs e)
        {
            if(!(((OnResponseArgs)e).Response is GetStatusResponse response && response.Result is { } listResults))
                return;
            foreach (var result in listResults)
            {
                foreach (var element in result.Elements)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        switch (element.Sfetype)
                        {
                            case "SFE_State_Contrast":
                                SetStatus(ContrastSlider, element.Value);
                                break;
                            case "SFE_State_Brightness":
                                SetStatus(LightSlider, element.Value);
                                break;
                        }
                    });
                }
            }
                
        }

        /// <summary>
        /// Only the first run of digits is used, e.g. "45%" gives 45 and "level 7 of 10" gives 7. A
        /// value with no digits leaves the slider unchanged. The surface is invalidated so the
        /// redrawn slider shows the new position.
        /// </summary>
        private static void SetStatus(HorizontalSliderWidget slider, string value)
        {
            var match = Regex.Match(value, @"\d+").Value;
            if (!match.Equals(""))
            {
                slider.SetValue(double.Parse(match));
                slider.InvalidateSurface();
            }
        }

        /// <summary>
        /// The call's function data is read afresh from the Realm on every change. If the data or a
        /// contrast command is missing, the null-conditionals pass a null command, which
        /// SendIntensityCommand only logs.
        /// </summary>
        private void ContrastChanged(object sender, SliderEventArgs e)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var systemFunctionData = realm.GetSystemFunctionDataByUid(_callItem);
            SendIntensityCommand(e,
                systemFunctionData?.Commands?.FirstOrDefault(c => c.Sfetype == "SFE_Cmd_Contrast"), systemFunctionData?.UuidGateway);
            realm.TryDispose();
        }

        /// <summary>
        /// Same path as ContrastChanged, but it picks the brightness command.
        /// </summary>
        private void BrightnessChanged(object sender, SliderEventArgs e)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var systemFunctionData = realm.GetSystemFunctionDataByUid(_callItem);
            SendIntensityCommand(e, systemFunctionData?.Commands?.FirstOrDefault(c =>
                c.Sfetype == "SFE_Cmd_Brightness"), systemFunctionData?.UuidGateway);
            realm.TryDispose();
        }

        /// <summary>
        /// The slider value is truncated to an int and raised to at least 1, e.g. 0.6 becomes 0 and
        /// is sent as "1", while 57.9 is sent as "57". The command goes to the gateway uuid of the
        /// call's function data. The log text names brightness for both sliders.
        /// </summary>
        private static void SendIntensityCommand(SliderEventArgs eventArgs, ActionCommand command, string gatewayUuid)
        {
            if (command is null)
            {
                LogBroker.Instance.TraceDebug("No command found for this Item");
            }
            else
            {
                var homeUuid = gatewayUuid;
                var intValue = (int)eventArgs.Value;
                if (intValue < 1)
                {
                    intValue = 1;
                }
                var value = intValue.ToString();
                LogBroker.Instance.TraceDebug("Set brightness value - " + value);
                ConnectionSetupService.Instance.SendCommand(value: value, command: command, target: homeUuid);
            }
        }

        /// <summary>
        /// Toggled on each tap of the second camera icon; it decides whether that icon is drawn
        /// active.
        /// </summary>
        private bool IsSecondButtonClicked { get; set; }

        /// <summary>
        /// The state before the toggle is reported first. Then every IconWidgetView in the grid is
        /// shown and every other child is hidden, and the sliders are hidden as well. While the
        /// menu is open the settings button is disabled, so the two views cannot be active at once.
        /// </summary>
        private void CircularButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            SendButtonTappedEvent(IsPanelOpen);
            foreach (var t in Grid.Children)
            {
                t.IsVisible = t is IconWidgetView;
            }

            ViewSettingsSlider = false;
            LightSlider.IsVisible = false;
            ContrastSlider.IsVisible = false;
            if (IsPanelOpen)
            {
                IsPanelOpen = false;
                CircularButtonSettings.IsEnabled = true;
                CircularButton.IconCategory = "SS_system bar_meno";
                CircularButton.IconBackgroundColor = UIHelper.DarkGray;
                CircularButton.IconColor = Color.White;
            }
            else
            {
                IsPanelOpen = true;
                CircularButtonSettings.IsEnabled = false;
                CircularButton.IconCategory = "SS_system bar_piu";
                CircularButton.IconBackgroundColor = UIHelper.Yellow;
                CircularButton.IconColor = Color.Black;
            }
        }

        private void CircularButtonSettings_Tapped(object sender, EventArgsButtonClicked e)
        {
            // The previous slider state is reported with the settings flag set. A fresh status
            // request follows so the sliders show current values each time the button is pressed.
            SendButtonTappedEvent(ViewSettingsSlider,true);
            var realm = ByMeRealmProvider.GetRealm();
            var systemFunctionData = realm.GetSystemFunctionDataByUid(_callItem);
            ConnectionSetupService.Instance.GetStatus(systemFunctionData);
            realm.TryDispose();
            // Closing: non-icon children and icons below row 1 are shown again. The sliders are
            // non-icon children too, so the lines below hide them again right after. Row 1 icons
            // are never hidden by this button.
            if (ViewSettingsSlider)
            {
                foreach (var t in Grid.Children)
                {
                    if (!(t is IconWidgetView) || Grid.GetRow(t) > 1)
                        t.IsVisible = true;
                }

                ViewSettingsSlider = false;
                CircularButton.IsEnabled = true;
                CircularButtonSettings.IconBackgroundColor = _greyColor;
                CircularButtonSettings.IconColor = Color.White;
                LightSlider.IsVisible = false;
                ContrastSlider.IsVisible = false;
            }
            else
            {
                // Opening: everything below row 1 is hidden. That covers the favourites and the
                // sliders, which are then shown again, so rows 2 and 3 swap favourites for sliders
                // while row 1 stays.
                var listChild = Grid.Children;
                for (var i = 0; i < listChild.Count; ++i)
                {
                    if (Grid.GetRow(listChild[i]) > 1)
                        Grid.Children[i].IsVisible = false;
                }
                CircularButtonSettings.IconBackgroundColor = _yellowColor;
                CircularButtonSettings.IconColor = Color.Black;
                ViewSettingsSlider = true;
                CircularButton.IsEnabled = false;
                LightSlider.IsVisible = true;
                ContrastSlider.IsVisible = true;
            }
        }

        /// <summary>
        /// Alternates the second icon between Active (dark icon) and NotActive (light icon),
        /// redraws it, and then raises SecondActionIcon.
        /// </summary>
        private void SecondIconTapped()
        {
            IsSecondButtonClicked = !IsSecondButtonClicked;
            if (IsSecondButtonClicked)
            {
                _secondIcon.ViewModel.State = IconWidgetState.Active;
                _secondIcon.ViewModel.SvgColor = _darkColorIcon;
                _secondIcon.ViewModel.BackgroundColor = _secondIcon.ViewModel.SetBackgroundColor(IconWidgetState.Active);
            }
            else
            {
                _secondIcon.ViewModel.State = IconWidgetState.NotActive;
                _secondIcon.ViewModel.SvgColor = _lightColorIcon;
                _secondIcon.ViewModel.BackgroundColor = _secondIcon.ViewModel.SetBackgroundColor(IconWidgetState.NotActive);
            }

            _secondIcon.InvalidateSurface();
            SecondActionIcon?.Invoke(this, EventArgs.Empty);
        }

        private void FirstIconTapped(object sender)
        {
            FirstActionIcon?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sliders are shown only for camera calls, and this tap never hides them. ThirdActionIcon
        /// is raised for every category.
        /// </summary>
        private void ThirdIconTapped()
        {
            if (RightPanelCategory == OutgoingCategory.OutgoingCallCamera)
            {
                LightSlider.IsVisible = true;
                ContrastSlider.IsVisible = true;
            }
            ThirdActionIcon?.Invoke(this, EventArgs.Empty);
        }

        private async Task CloseCallAction() 
        {
            // Closing the call clears the grid, sliders included, re-adds the same slider
            // instances and rebuilds the icons for the current category.
            Grid.Children.Clear();
            Grid.Children.Add(LightSlider, 1, 2);
            Grid.SetColumnSpan(LightSlider, 3);
            Grid.Children.Add(ContrastSlider, 1, 3);
            Grid.SetColumnSpan(ContrastSlider, 3);
            await InitCommands();
            CloseCall?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// _closeMicIcon is assigned before the icon that carries this tap command is built, so it
        /// is set whenever this runs. The icon alternates between Active and NotActive on each tap,
        /// and CloseMic is raised each time.
        /// </summary>
        private void CloseMicAction()
        {
            if (_closeMicIcon.ViewModel.ActiveStatus == ItemsState.NotActive)
            {
                _closeMicIcon.ViewModel.ActiveStatus = ItemsState.Active;
            }
            else
            {
                _closeMicIcon.ViewModel.ActiveStatus = ItemsState.NotActive;
            }
            CloseMic?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// On devices other than MTS, an ongoing phone call blocks the video call: a warning is
        /// shown and AcceptCall is not raised.
        /// </summary>
        private void AcceptCallAction()
        {
            if (!UIMeasure.DeviceType.IsMts() &&
                DependencyService.Get<ByMeLib.Interfaces.IPhoneCallManager>().IsInCall())
            {
                PushPhoneCallWarningPopup();
            }
            else
            {
                AcceptCall?.Invoke(this, EventArgs.Empty);
                // After accepting, the tapped icon is swapped in its cell. For incoming calls
                // accept becomes mute. For an outgoing plate the watch key becomes close call. For
                // an intercom, call becomes close call and a mute icon is added in column 3.
                // Porter calls keep their icon.
                switch (RightPanelCategory)
                {
                    case OutgoingCategory.IncomingCall:
                    case OutgoingCategory.IncomingCallPlate:
                        ReplaceAcceptCallButton();
                        break;
                    case OutgoingCategory.OutgoingCallPlate:
                        ReplaceWatchButton();
                        break;
                    case OutgoingCategory.OutgoingCallIntercom:
                        ReplaceWatchButton();
                        AddCloseMicButton();
                        break;
                }
            }
        }

        private void PushPhoneCallWarningPopup()
        {
            // The close command captures popUp before it is assigned. The popup only runs that
            // command after the assignment, when it removes itself from navigation and is
            // disposed.
            ConfirmationPopUp popUp = null;
            var command = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(() => { Application.Current.MainPage.Navigation.RemovePage(popUp); });
                popUp.TryDispose();
            });
            popUp = new ConfirmationPopUp(command, null)
            {
                ForceTopBar = true,
                PopUpTitle = AppResources.PhoneCallPopupTitle,
                IsAutoClosingEnabled = true,
                AcceptButtonVisible = false,
                IsBlurredBackground = true,
                IsBlurredBgCached = false
            };
            MainThread.BeginInvokeOnMainThread(() => { Navigation.TryPushAsync(popUp); });
        }

        /// <summary>
        /// Used only for intercom calls, where column 3 of row 1 is free because AddCommandIntercom
        /// fills only column 1.
        /// </summary>
        private void AddCloseMicButton()
        {
            var activeMicCommandVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.CommandSlowSpeak })
            {
                Title = AppResources.CloseMicKey
            };

            _closeMicIcon = new IconWidgetView
            {
                ViewModel = activeMicCommandVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _closeMicIcon.TapCmd = new Command(_ => CloseMicAction());
            Grid.Children.Add(_closeMicIcon, 3, 1);
        }

        /// <summary>
        /// The mute icon takes the accept icon's row and column, so it lands in column 2 for
        /// incoming calls.
        /// </summary>
        private void ReplaceAcceptCallButton()
        {
            var activeMicCommandVm = new CommandItemViewModel(new CommandItemModel { CommandCategory = (int)CommandModelCategory.CommandSlowSpeak })
            {
                Title = AppResources.CloseMicKey
            };

            _closeMicIcon = new IconWidgetView
            {
                ViewModel = activeMicCommandVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TapCmd = new Command(CloseMicAction),
            };

            var row = Grid.GetRow(_acceptCallIcon);
            var column = Grid.GetColumn(_acceptCallIcon);
            Grid.Children.Remove(_acceptCallIcon);
            Grid.Children.Add(_closeMicIcon, column, row);
        }

        /// <summary>
        /// The close call icon takes the cell of _acceptCallIcon, which for outgoing calls is the
        /// watch or call key in column 1. Tapping it runs CloseCallAction, which restores the
        /// original icons.
        /// </summary>
        private void ReplaceWatchButton()
        {
            var closeCallCommandVm = new CommandItemViewModel(new CommandItemModel
            { CommandCategory = (int)CommandModelCategory.CommandOutCall })
            {
                Title = AppResources.CloseCallCommandTitle
            };

            _closeCallIcon = new IconWidgetView
            {
                ViewModel = closeCallCommandVm,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TapCmd = new Command(async _ => await CloseCallAction()),
            };
            var row = Grid.GetRow(_acceptCallIcon);
            var column = Grid.GetColumn(_acceptCallIcon);
            Grid.Children.Remove(_acceptCallIcon);
            Grid.Children.Add(_closeCallIcon, column, row);
        }

        /// <summary>
        /// _firstIcon is only set for camera calls, so this throws for other categories.
        /// </summary>
        public void VisibleFirstCommand(bool isVisible)
        {
            _firstIcon.IsVisible = isVisible;
        }

        private void DoorOpenerAction()
        {
            try
            {
                // The icon turns yellow at once and a 3 s timer is started. Observable.Interval
                // would fire every 3 s, but the reset action disposes the subscription on its
                // first run and clears the field so the next tap can start a new one. Taps made
                // before then send the open command again without restarting the timer.
                if (_setDoorOpenerNotActiveActionDisposable == null)
                {
                    DoorOpenerIcon.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
                    DoorOpenerIcon.ViewModel.SvgColor = UIHelper.IconDarkSvg.ToSKColor();

                    Device.BeginInvokeOnMainThread(() => DoorOpenerIcon.InvalidateSurface());

                    var setDoorOpenerNotActiveAction = new Action(() =>
                    {
                        DoorOpenerIcon.ViewModel.BackgroundColor = UIHelper.IconGrayBackground.ToSKColor();
                        DoorOpenerIcon.ViewModel.SvgColor = UIHelper.IconLightSvg.ToSKColor();

                        Device.BeginInvokeOnMainThread(() => DoorOpenerIcon.InvalidateSurface());

                        _setDoorOpenerNotActiveActionDisposable.TryDispose();
                        _setDoorOpenerNotActiveActionDisposable = null;
                    });

                    var interval = Observable.Interval(TimeSpan.FromMilliseconds(3000));

                    // Each tick runs the reset on a pool thread. The colours change there and the
                    // redraw is posted to the main thread.
                    _setDoorOpenerNotActiveActionDisposable = interval.Subscribe(_ => Task.Run(setDoorOpenerNotActiveAction));
                }
                
                var realm = ByMeRealmProvider.GetRealm();
                try
                {
                    // The IP path is taken on a VGIP gateway, or on iOS when the stored SIP
                    // address parses as JSON. All other cases use the 2F open-door call.
                    if (VideoGatewayHelper.IsVgip() || DeviceInfoMobile.IsIOS && IsVgipBySip())
                    {
                        string calledPlateLabel = null;
                        string idSFPlate = null;
                        if (!DeviceInfoMobile.IsIOS)
                        {
                            // Without a called plate label, non-iOS devices send nothing; the
                            // finally block still disposes the Realm.
                            if(CalledPlateLabel is null)
                                return;
                            calledPlateLabel = CalledPlateLabel;
                        }
                        else
                        {
                            List<SfDataVideoEntryphone> listPlates = realm.GetVideoentryphonePlates().ToList();
                            LogBroker.Instance.TraceDebug("IdsfPlate: " + IdSFPlate);
                            // On iOS, IdSFPlate is matched against each plate's SIP value to find
                            // the plate id. If no plate matches, the raw IdSFPlate is sent.
                            idSFPlate = listPlates.Find(p => p.SipData?.Value == IdSFPlate)?.Id ?? IdSFPlate;
                        }
                        VideoGatewayHelper.HandleOpenDoorClickIp(calledPlateLabel,idSFPlate);
                    }
                    else
                    {
                        VideoGatewayHelper.HandleOpenDoorClick2F();
                    }
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
                finally
                {
                    realm.TryDispose();
                }
            }
            catch (Exception exception)
            {
                Utils.TraceException(exception);
            }
        }

        private bool IsVgipBySip()
        {
            // Returns true only if the stored "SipAddressPicg" preference deserializes as a
            // string-to-string dictionary. A missing value makes the deserializer throw, and that,
            // like any other failure, returns false.
            var sipAddress = Preferences.Get("SipAddressPicg", null);
            LogBroker.Instance.TraceDebug($"APRIPORTA: is null sipaddress {sipAddress is null}");

            try
            {
                JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string,string>>(sipAddress);
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void AddItemFavouriteGrid(IconWidgetView widgetView, int i)
        {
            base.AddItemFavouriteGrid(widgetView, i);
            // Favourites start after the fixed icons: 3 slots for IncomingCallPlate and 2 for the
            // others. For example, i = 0 in IncomingCallPlate gives slot 3, which maps to column 1, row
            // 2, while i = 1 elsewhere also gives slot 3.
            var nTotalItem = i + (RightPanelCategory == OutgoingCategory.IncomingCallPlate ? 3 : 2);
            var positionX = nTotalItem % 3;
            var positionY = nTotalItem / 3;
            // The base always receives the favourite, but only mobile devices place it in this
            // grid. The add is posted to the main thread because favourites may arrive from an
            // awaited load.
            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Grid.Children.Add(widgetView, positionX + 1, positionY + 1);
                });
            }
        }

        /// <summary>
        /// After the base handles the drop, the round buttons and sliders go back to their closed
        /// state.
        /// </summary>
        public override void DroppedInDropZone()
        {
            base.DroppedInDropZone();
            ResetPanel();
        }

        /// <summary>
        /// Used by OnDisappearing and after a drop. It puts both round buttons back to their
        /// enabled grey state, clears both toggle flags and hides the sliders.
        /// </summary>
        public void ResetPanel()
        {
            IsPanelOpen = false;
            ViewSettingsSlider = false;
            CircularButton.IsEnabled = true;
            CircularButton.IconCategory = "SS_system bar_meno";
            CircularButton.IconBackgroundColor = UIHelper.DarkGray;
            CircularButton.IconColor = Color.White;

            CircularButtonSettings.IsEnabled = true;
            CircularButtonSettings.IconBackgroundColor = _greyColor;
            CircularButtonSettings.IconColor = Color.White;

            LightSlider.IsVisible = false;
            ContrastSlider.IsVisible = false;
        }

        /// <summary>
        /// Counts only icon widgets, so sliders and other children are left out.
        /// </summary>
        public int GetGridElementsCount()
        {
            return Grid.Children.Count(x => x is IconWidgetView);
        }

        public double GetGridHeight()
        {
            return Grid.Height;
        }

        /// <summary>
        /// Returns the height of the first icon widget in child order, or 0 when the grid has no
        /// children or no icon.
        /// </summary>
        public double GetGridIconWidgetHeight()
        {
            double height = 0;
            if (Grid.Children.Count > 0)
            {
                var firstIcon = Grid.Children.FirstOrDefault(x => x is IconWidgetView);
                height = firstIcon?.Height ?? 0;
            }

            return height;
        }
    }
}
