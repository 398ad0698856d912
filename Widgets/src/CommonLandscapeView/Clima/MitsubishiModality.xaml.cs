/*
 * A Xamarin.Forms page that lets the user pick an air-conditioning mode for one clima system
 * function, identified by uid, and send it as a command. The constructor reads that function from
 * the realm, builds up to five circular mode buttons, marks the current mode active and collects
 * the shown buttons in `_acModesList`; InitLayout then sizes MainGrid for that count and places
 * them. Mode buttons behave as a radio group through ModalityButtonClicked. Accept maps the active
 * button back to a mode string, picks the HVAC command allowed by the flags read at construction
 * and sends it; close, back and accept all remove the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Clima
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MitsubishiModality : ByMeContentPage
    {
        #region Fields
        /// <summary>
        /// Created in InitializeVm and set as BindingContext, so the top bar binds to its images,
        /// mask and tap commands.
        /// </summary>
        private BaseViewModel _viewModel;
        private readonly string _uid;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;
        /// <summary>
        /// One-tap guards that are never reset, so close and accept each run at most once per page
        /// instance; the back button shares the close flag.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;
        private bool _isAcceptButtonAlreadyClicked;
        /// <summary>
        /// True only for the four clima subtypes tested in InitButton; it both admits the fan
        /// button to the grid and lets accept choose the plain HVACContrMode command.
        /// </summary>
        private bool _isWithFan;
        /// <summary>
        /// These three flags come from the Enable value of matching commands on the system function
        /// and stay false when that command is absent.
        /// </summary>
        private bool _isWithoutAuto;
        private bool _isWithoutHeat;
        private bool _isWithoutAutoAndHeat;
        private CircularButton _autoButton;
        private CircularButton _heatButton;
        private CircularButton _coolButton;
        private CircularButton _fanButton;
        private CircularButton _dryButton;
        /// <summary>
        /// Visible mode buttons in the fixed order auto, heat, cool, fan, dry; a button's index
        /// decides its grid row and column.
        /// </summary>
        private List<CircularButton> _acModesList;
        #endregion

        #region Constructor
        public MitsubishiModality(string uid)
        {
            // Must run first: InitLayout, the handlers and the commands all use XAML-named
            // elements such as MainGrid, TopBar and AcceptButton.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _uid = uid;
            InitializeCommands();
            InitializeVm();
            // InitButton has to precede InitLayout, because the layout reads `_acModesList.Count`
            // to choose rows and columns.
            InitButton();
            InitLayout();
        }

        private void InitLayout()
        {
            // Where IsMts() is false the blur and box are hidden and the title goes to the shared
            // TopBar; otherwise the page's own TitleLabel shows it.
            if (!UIMeasure.DeviceType.IsMts())
            {
                BlurredBackground.IsVisible = false;
                BoxView.IsVisible = false;
                TopBar.Title = ByMeLib.Resx.AppResources.MitsubishiChangeModalityPageTitle;
            }
            else
            {
                TitleLabel.Text = ByMeLib.Resx.AppResources.MitsubishiChangeModalityPageTitle;
            }

            // Each branch adds row and column definitions sized from the device dimensions and
            // then calls FillGridWithButtons; a count matching no case leaves the grid without
            // buttons.
            switch (UIMeasure.DeviceType)
            {
                // Phone and tablet layout: at most three buttons per row, wrapping to a second
                // row. Three columns take 3 × 0.135 + 2 × 0.15 = 0.705 of the device width, so on
                // a 1000-wide screen columns are 135 and gaps 150.
                case DeviceType.mobile: case DeviceType.tablet4_3: case DeviceType.tablet16_9:
                    MainGrid.ColumnSpacing = UIMeasure.DeviceWidth * 0.15;
                    MainGrid.RowSpacing = UIMeasure.DeviceHeight * 0.087;
                    // An empty `_acModesList` matches no case here, so nothing is placed.
                    switch (_acModesList.Count)
                    {
                        case 1:
                            MainGrid.RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(UIMeasure.DeviceHeight * 0.075)
                            });
                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            FillGridWithButtons();
                            break;
                        case 2:
                            MainGrid.RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(UIMeasure.DeviceHeight * 0.075)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });
                            FillGridWithButtons();
                            break;
                        case 3:
                            MainGrid.RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(UIMeasure.DeviceHeight * 0.075)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            FillGridWithButtons();
                            break;
                        // Four and five buttons share this layout: two rows of three columns. With
                        // five, indexes 0–2 fill row 0 and indexes 3 and 4 go to row 1, columns 0
                        // and 1; with four, only column 0 of row 1 is used.
                        case 4:
                        case 5:

                            MainGrid.RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(UIMeasure.DeviceHeight * 0.075)
                            });
                            MainGrid.RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(UIMeasure.DeviceHeight * 0.075)
                            });
                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.135, GridUnitType.Absolute)
                            });
                            FillGridWithButtons();
                            break;
                    }
                    break;
                // Fixed-device layout: a single row 14% of the device height, with columns 6.2%
                // wide, 8.5% gaps and a 17.5% margin on each side.
                case DeviceType.MTS:
                case DeviceType.MTX:
                case DeviceType.MTPlus:
                case DeviceType.Win8:
                case DeviceType.HTI:
                    MainGrid.RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(UIMeasure.DeviceHeight * 0.14)
                    });
                    MainGrid.ColumnSpacing = UIMeasure.DeviceWidth * 0.085;
                    MainGrid.Margin = new Thickness(UIMeasure.DeviceWidth * 0.175, 0);
                    switch (_acModesList.Count)
                    {
                        case 2:

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });
                            FillGridWithButtons();
                            break;
                        case 3:

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });
                            FillGridWithButtons();
                            break;

                        case 4:
                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            FillGridWithButtons();
                            break;
                        // Five buttons exactly fill the width: 5 × 0.062 + 4 × 0.085 + 2 × 0.175 =
                        // 1.0, e.g. on 1280 wide that is 396.8 + 435.2 + 448 = 1280.
                        case 5:

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
                            {
                                Width = new GridLength(UIMeasure.DeviceWidth * 0.062, GridUnitType.Absolute)
                            });

                            FillGridWithButtons();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets each button's Grid row and column from its index in `_acModesList` and adds it to
        /// MainGrid in that same order, which is the order ModalityButtonClicked and the accept
        /// command later search.
        /// </summary>
        private void FillGridWithButtons()
        {
            // This test uses IsMts() rather than the DeviceType switch in InitLayout, so the wrap
            // after three buttons applies wherever IsMts() is false.
            if (!UIMeasure.DeviceType.IsMts())
                for (int child = 0; child < _acModesList.Count; ++child)
                {
                    // Indexes 3 and 4 move to the second row, columns 0 and 1, matching the
                    // two-row grid built for four or five buttons.
                    if (child > 2)
                    {
                        Grid.SetRow(_acModesList[child], 1);
                        Grid.SetColumn(_acModesList[child], child - 3);
                    }
                    else
                    {
                        Grid.SetRow(_acModesList[child], 0);
                        Grid.SetColumn(_acModesList[child], child);
                    }

                    MainGrid.Children.Add(_acModesList[child]);
                }
            else
                for (int child = 0; child < _acModesList.Count; ++child)
                {
                    // Single-row placement: index n goes to column n, so the grid needs at least
                    // as many columns as buttons.
                    Grid.SetRow(_acModesList[child], 0);
                    Grid.SetColumn(_acModesList[child], child);
                    MainGrid.Children.Add(_acModesList[child]);
                }
        }

        private void InitButton()
        {
            // The realm is opened here and disposed at the end of the method; only plain values
            // (strings and flags) are kept from it.
            var _realm = ByMeRealmProvider.GetRealm(false);

            // Every later lookup uses null-conditional access, so an unknown uid leaves all flags
            // false and climaMode null, meaning no button starts active.
            var sf = _realm.GetClimaByUid(_uid);
            // The current mode is the Value of the first HVACMode state, compared below against
            // the same strings the accept command sends.
            string climaMode = sf?.States?.FirstOrDefault(s => s.Sfetype == SFEType.SFE_State_HVACMode.ToString())?.Value;
            _isWithFan = sf?.Sstype == SystemFunctionComponentType.SS_Clima_Mitsubishi.ToString()
                         || sf?.Sstype == SystemFunctionComponentType.SS_Clima_Daikin.ToString()
                         || sf?.Sstype == SystemFunctionComponentType.SS_Clima_DaikinVRV.ToString()
                         || sf?.Sstype == SystemFunctionComponentType.SS_Clima_LG.ToString();

            _isWithoutAuto = sf?.Commands?.FirstOrDefault(sfe => sfe?.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoAuto.ToString())?.Enable ?? false;
            _isWithoutAutoAndHeat = sf?.Commands?.FirstOrDefault(sfe => sfe?.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoAutoNoHeat.ToString())?.Enable ?? false;
            _isWithoutHeat = sf?.Commands?.FirstOrDefault(sfe => sfe?.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoHeat.ToString())?.Enable ?? false;

            _autoButton = new CircularButton
            {
                FullDimension = true,
                IconCategory = "SS_Clima_General_FanMode_State",
                AutomationId = "AutoButton"
            };

            // Auto is hidden when either the no-auto or the no-auto-and-heat command is enabled;
            // heat follows the same rule with no-heat.
            _autoButton.IsVisible = !_isWithoutAuto && !_isWithoutAutoAndHeat;

            _heatButton = new CircularButton
            {
                FullDimension = true,
                IconCategory = SFEType.SFE_Cmd_ChangeHEATING.ToString(),
                AutomationId = "HeatButton"
            };
            _heatButton.IsVisible = !_isWithoutHeat && !_isWithoutAutoAndHeat;

            _coolButton = new CircularButton
            {
                FullDimension = true,
                IconCategory = SFEType.SFE_Cmd_ChangeCOOLING.ToString(),
                AutomationId = "CoolButton"
            };

            // Fan visibility is not set here; the fan button joins the list only when `_isWithFan`
            // is true.
            _fanButton = new CircularButton
            {
                FullDimension = true,
                IconCategory = SFEType.SFE_Cmd_FAN.ToString(),
                AutomationId = "FanButton"
            };

            _dryButton = new CircularButton
            {
                FullDimension = true,
                IconCategory = "SS_Sensor_Humidity_OUT",
                AutomationId = "DryButton"
            };

            // Only these five exact strings mark a button active; any other value leaves all five
            // inactive, so the accept command sends nothing until the user taps one.
            if (!String.IsNullOrEmpty(climaMode))
            {
                switch (climaMode)
                {
                    case "Auto":
                        _autoButton.IsActive = true;
                        break;
                    case "Heat":
                        _heatButton.IsActive = true;
                        break;
                    case "Cool":
                        _coolButton.IsActive = true;
                        break;
                    case "Fan":
                        _fanButton.IsActive = true;
                        break;
                    case "Dry":
                        _dryButton.IsActive = true;
                        break;
                }
            }
            // The list is built only here, in fixed order, and only from visible buttons, so its
            // count drives every layout case.
            _acModesList = new List<CircularButton>();
            if (_autoButton.IsVisible)
                _acModesList.Add(_autoButton);
            if (_heatButton.IsVisible)
                _acModesList.Add(_heatButton);
            if (_coolButton.IsVisible)
                _acModesList.Add(_coolButton);
            // Fan needs both `_isWithFan` and visibility.
            if (_isWithFan && _fanButton.IsVisible)
                _acModesList.Add(_fanButton);
            if (_dryButton.IsVisible)
                _acModesList.Add(_dryButton);
            // Disposal comes after every realm read; the accept command opens its own realm later
            // instead of reusing this one.
            _realm.TryDispose(nameof(InitButton));

        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Passes the first positive size to the view model, guarded by IsSizeSetted so the call
        /// does not repeat while that flag is true.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
                _viewModel.SetSize(width, height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Handlers are attached on appearing and detached on disappearing in matching pairs,
            // so showing the page again does not add duplicate subscriptions.
            AcceptButton.Clicked += AcceptButton_Clicked;
            CloseButton.Clicked += CloseButton_Clicked;
            _autoButton.Clicked += ModalityButtonClicked;
            _heatButton.Clicked += ModalityButtonClicked;
            _coolButton.Clicked += ModalityButtonClicked;
            // The fan handler is attached even when the fan button was left out of the grid.
            _fanButton.Clicked += ModalityButtonClicked;
            _dryButton.Clicked += ModalityButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AcceptButton.Clicked -= AcceptButton_Clicked;
            CloseButton.Clicked -= CloseButton_Clicked;
            _autoButton.Clicked -= ModalityButtonClicked;
            _heatButton.Clicked -= ModalityButtonClicked;
            _coolButton.Clicked -= ModalityButtonClicked;
            _fanButton.Clicked -= ModalityButtonClicked;
            _dryButton.Clicked -= ModalityButtonClicked;
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // The flag stops a second command from a double tap or from the top-bar accept button,
            // which calls this same handler.
            if (!_isAcceptButtonAlreadyClicked)
            {
                _isAcceptButtonAlreadyClicked = true;
                _acceptCommand.Execute(null);
            }
        }
        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                _closeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Returning true consumes the back press; the close command removes the page instead, and
        /// the shared flag keeps close from running twice.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                _closeCommand.Execute(null);
            }
            return true;
        }
        #endregion

        #region Commands
        private void InitializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                // RemovePage rather than a pop, so the page is taken out of the navigation stack
                // wherever it sits.
                Navigation.RemovePage(this);
            });

            _acceptCommand = new Command(() =>
            {
                // Every grid child is cast to CircularButton, which holds because
                // FillGridWithButtons adds only those; the first active one is the chosen mode.
                var selectedButton = MainGrid.Children.FirstOrDefault(b => ((CircularButton)b).IsActive) as CircularButton;

                if (selectedButton != null)
                {
                    // A fresh realm is opened because the one from InitButton was already
                    // disposed; it is disposed only inside this branch.
                    var _realm = ByMeRealmProvider.GetRealm(false);

                    var sf = _realm.GetClimas().FirstOrDefault(sf => sf.Uid == _uid);
                    ActionCommand cmd = null;
                    // Precedence is no-heat, then no-auto, then no-auto-and-heat, then fan, then
                    // no-fan. For example, a fan-capable function with no-auto enabled gets the
                    // no-auto command, not the plain HVACContrMode one.
                    if (_isWithoutHeat)
                        cmd = sf?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoHeat.ToString());
                    else if (_isWithoutAuto)
                        cmd = sf?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoAuto.ToString());
                    else if (_isWithoutAutoAndHeat)
                        cmd = sf?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoAutoNoHeat.ToString());
                    else if (_isWithFan)
                        cmd = sf?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == SFEType.SFE_Cmd_HVACContrMode.ToString());
                    else
                        cmd = sf?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == SFEType.SFE_Cmd_HVACContrModeNoFan.ToString());

                    if (cmd != null)
                    {
                        string sfeType = string.Empty;
                        // Reverse of the icon categories set in InitButton: the SFEType cases
                        // compare against enum ToString() names, so the labels match. The
                        // resulting mode strings are the same ones InitButton reads from the
                        // HVACMode state.
                        switch (selectedButton.IconCategory)
                        {
                            case "SS_Clima_General_FanMode_State":
                                sfeType = "Auto";
                                break;
                            case "SFE_Cmd_ChangeHEATING":
                                sfeType = "Heat";
                                break;
                            case "SFE_Cmd_ChangeCOOLING":
                                sfeType = "Cool";
                                break;
                            case "SFE_Cmd_FAN":
                                sfeType = "Fan";
                                break;
                            case "SS_Sensor_Humidity_OUT":
                                sfeType = "Dry";
                                break;
                        }
                        // sf is non-null here because cmd was found through it, so reading
                        // GatewayUid cannot hit a null function.
                        ByMeLib.Connections.ConnectionSetupService.Instance.SendCommand(sfeType, cmd, sf.GatewayUid);
                    }
                    _realm.TryDispose(nameof(InitializeCommands));
                }
                //close modalityModal
                Navigation.RemovePage(this);
            });
        }
        #endregion

        #region Init VM
        private void InitializeVm()
        {
            // Wires the top bar through bindings; it must run before OnSizeAllocated, which reads
            // `_viewModel` without a null check.
            _viewModel = new BaseViewModel();

            // The visibility mask and image keys are read by TopBar. The left and right top-bar
            // buttons go through the close and accept handlers, so they share their one-tap flags.
            _viewModel.TopBarVisibilityMask = "10011";
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            // The handlers ignore sender and arguments, so passing nulls is enough to reuse their
            // one-tap guards.
            _viewModel.LeftButtonTopBarTapped = new Command(() => CloseButton_Clicked(null, null));
            _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            _viewModel.RightButtonTopBarTapped = new Command(() => AcceptButton_Clicked(null, null));
            BindingContext = _viewModel;
        }
        #endregion

        /// <summary>
        /// Radio-group behaviour: clears whichever grid child was active and activates the tapped
        /// button. Tapping the already active button clears it and sets it again, so it stays
        /// active.
        /// </summary>
        private void ModalityButtonClicked(object sender, EventArgsButtonClicked e)
        {
            var button = (CircularButton)sender;
            if (button != null)
            {
                // The search covers only MainGrid children, so a button left out of the grid is
                // never cleared here.
                var lastActiveButton = MainGrid.Children.FirstOrDefault(b => ((CircularButton)b).IsActive) as CircularButton;

                if (lastActiveButton != null)
                    lastActiveButton.IsActive = false;

                button.IsActive = true;
            }
        }
    }
}
