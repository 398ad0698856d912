/*
 * Shows the details of a weather station and keeps the page's look in step with its view model.
 * The constructor gives the view model layout values and font sizes chosen by device type and
 * wires the close command. It then applies the styles and subscribes to the view model's
 * PropertyChanged. Styles change by replacing named entries in the page's Resources dictionary,
 * which reaches only elements that use those keys as dynamic resources. Button taps switch between
 * the absolute and daily view, mark the station as the favourite, open station selection or send a
 * reset. Closing removes the page and disposes it, which also unsubscribes from the view model.
 */
using System;
using System.Threading.Tasks;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherStationDetails : ByMeContentPage
    {
        /// <summary>
        /// Set on the first close so that repeated taps or back presses remove and dispose the page
        /// only once; nothing ever clears it.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;
        /// <summary>
        /// True while the station-selection page is being pushed, so a second tap in that time does
        /// not push another page.
        /// </summary>
        private bool _isStationButtonTapped;
        public WeatherStationDetailsViewModel ViewModel { get; private set; }

        /// <summary>
        /// False whenever the selected station or the shared widget's favourite is null; otherwise
        /// true only when both have the same Idsf.
        /// </summary>
        public bool IsFavoriteStationViewing
        {
            get
            {
                return ViewModel?.SelectedWeatherStation != null && WeatherStationWidgetVm.Instance.FavoriteWeatherStationViewModel != null && (WeatherStationWidgetVm.Instance.FavoriteWeatherStationViewModel.Idsf == ViewModel.SelectedWeatherStation.Idsf);
            }
        }

        /// <summary>
        /// InitViewModel must run first, because HandleGraphicalDetails calls SetStyle, which reads
        /// ViewModel and its flags.
        /// </summary>
        public WeatherStationDetails(WeatherStationDetailsViewModel viewModel)
        {
            InitializeComponent();
            InitViewModel(viewModel);
            HandleGraphicalDetails();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void InitViewModel(WeatherStationDetailsViewModel viewModel)
        {
            ViewModel = viewModel;
            ViewModel.MainLayoutBounds = SetPartial();
            ViewModel.PartialLineBounds = SetPartialLine();
            ViewModel.TitleLabelFontSize = SetDataTitleLabelFontSize();
            ViewModel.TextLabelValueFontSize = SetTextNumberLabelFontSize();
            ViewModel.TextLabelFontSize = SetTextLabelFontSize();
            // Any current language name that contains "it" anywhere picks the first icon name;
            // every other language gets the second.
            ViewModel.DayIcon = ByMeLib.Resx.Languages.CurrentLanguage.Name.Contains("it") ? "SS_energy_graf_giorno" : "SS_energy_graf_day";
            // Phones get a different mask string from every other device type.
            ViewModel.TopBarVisibilityMask = UIMeasure.DeviceType != DeviceType.mobile ? "10000" : "10010";
            // Margins are fractions of the device size: 4% of the width on each side and 2.6% of
            // the height at the bottom, e.g. a width of 1000 gives 40 left and right.
            ViewModel.MarginGrid = new Thickness(UIMeasure.DeviceWidth * 0.04, 0, UIMeasure.DeviceWidth * 0.04, UIMeasure.DeviceHeight * 0.026);
            // Commands are set before BindingContext is assigned, so the first binding pass
            // already finds them.
            InitCommands();
            BindingContext = ViewModel;
        }

        private void InitCommands()
        {
            ViewModel.CloseCommand = new Command(() =>
            {
                if (_isCloseButtonAlreadyClicked == false)
                {
                    _isCloseButtonAlreadyClicked = true;
                    // The page is taken out of the navigation stack directly rather than popped,
                    // then disposed.
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });
            // The top bar's left button shares the same command, so it goes through the same
            // once-only guard.
            ViewModel.LeftButtonTopBarTapped = ViewModel.CloseCommand;
        }

        private void HandleGraphicalDetails()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // Only iOS gets the dark gray page background.
            if (Device.RuntimePlatform == "iOS")
            {
                BackgroundColor = UIHelper.DarkGray;
            }

            SetStyle();
        }

        private void SetStyle()
        {
            // Reset shows only when reset is activated and the absolute view is on, so switching
            // to the day view hides it.
            ViewModel.IsResetVisible = ViewModel.IsResetActivated && ViewModel.IsAbsView;

            if (ViewModel.IsResetVisible)
            {
                // The favourite button has four variants: yellow or gray, each with or without
                // room for the reset button.
                Resources["FavoriteButtonStyle"] = IsFavoriteStationViewing ? Resources["FavoriteButtonYellowWithReset"] : Resources["FavoriteButtonGrayWithReset"];
                Resources["FavoriteLabelStyle"] = Resources["FavoriteLabelWithReset"];
                Resources["StationButtonStyle"] = Resources["StationButtonWithReset"];
                Resources["StationLabelStyle"] = Resources["StationLabelWithReset"];
            }
            else
            {
                Resources["FavoriteButtonStyle"] = IsFavoriteStationViewing ? Resources["FavoriteButtonYellowWithoutReset"] : Resources["FavoriteButtonGrayWithoutReset"];
                Resources["FavoriteLabelStyle"] = Resources["FavoriteLabelWithoutReset"];
                Resources["StationButtonStyle"] = Resources["StationButtonWithoutReset"];
                Resources["StationLabelStyle"] = Resources["StationLabelWithoutReset"];
            }

            // Exactly one of the two view buttons is yellow at any time, the one for the current
            // view.
            if (ViewModel.IsAbsView)
            {
                Resources["AbsButtonStyle"] = Resources["YellowButtonStyle"];
                Resources["DayButtonStyle"] = Resources["GrayButtonStyle"];
            }
            else
            {
                Resources["DayButtonStyle"] = Resources["YellowButtonStyle"];
                Resources["AbsButtonStyle"] = Resources["GrayButtonStyle"];
            }
        }

        protected void ScaleBackLabelLumTextStart(Label label)
        {
            // A left-side value longer than 5 characters gets a wider span (5 columns on a phone, 3
            // elsewhere) and is start-aligned. Shorter values return to the narrower centred
            // layout.
            if (ViewModel.LumValueLeftSide.Length > 5)
            {
                Grid.SetColumnSpan(label, UIMeasure.DeviceType == DeviceType.mobile ? 5 : 3);
                label.HorizontalTextAlignment = TextAlignment.Start;
            }
            else
            {
                Grid.SetColumnSpan(label, UIMeasure.DeviceType == DeviceType.mobile ? 3 : 2);
                label.HorizontalTextAlignment = TextAlignment.Center;
            }
        }

        protected void ScaleBackLabelWindTextStart(Label label)
        {
            // Values of 4 characters or fewer stay centred over 3 columns; for example, "12.5"
            // stays centred while "12.55" spans 4 columns and is start-aligned.
            if (ViewModel.WindValueLeftSide.Length > 4)
            {
                Grid.SetColumnSpan(label, 4);
                label.HorizontalTextAlignment = TextAlignment.Start;
            }
            else
            {
                Grid.SetColumnSpan(label, 3);
                label.HorizontalTextAlignment = TextAlignment.Center;
            }
        }

        protected void ScaleBackLabelWindTextEnd(Label label)
        {
            // A longer value moves one column left as it widens, so the label still ends on column
            // 8 in both cases (5+4-1 and 6+3-1).
            if (ViewModel.WindValueRightSide.Length > 4)
            {
                Grid.SetColumn(label, 5);
                Grid.SetColumnSpan(label, 4);
                label.HorizontalTextAlignment = TextAlignment.End;
            }
            else
            {
                Grid.SetColumn(label, 6);
                Grid.SetColumnSpan(label, 3);
                label.HorizontalTextAlignment = TextAlignment.Center;
            }
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This branch has no return, but the name cannot also match SelectedWeatherStation, so
            // the check below returns.
            if (e.PropertyName == nameof(ViewModel.IsFromSelectionWeatherPage))
            {
                SetStyle();
            }

            if (e.PropertyName != nameof(ViewModel.SelectedWeatherStation))
            {
                return;
            }

            // Only the favourite button is restyled, using the IsResetVisible value already
            // stored, which is not recomputed here.
            if (IsFavoriteStationViewing)
            {
                Resources["FavoriteButtonStyle"] = ViewModel.IsResetVisible ? Resources["FavoriteButtonYellowWithReset"] : Resources["FavoriteButtonYellowWithoutReset"];
            }
            else
            {
                Resources["FavoriteButtonStyle"] = ViewModel.IsResetVisible ? Resources["FavoriteButtonGrayWithReset"] : Resources["FavoriteButtonGrayWithoutReset"];
            }
        }

        /// <summary>
        /// Each of these handlers lays out its label again whenever its formatted text changes. The
        /// sender is cast to Label.
        /// </summary>
        protected void LumTextStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Label.FormattedText))
            {
                ScaleBackLabelLumTextStart((Label)sender);
            }
        }

        protected void WindTextStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Label.FormattedText))
            {
                ScaleBackLabelWindTextStart((Label)sender);
            }
        }

        protected void WindTextEnd_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Label.FormattedText))
            {
                ScaleBackLabelWindTextEnd((Label)sender);
            }
        }

        private double SetDataTitleLabelFontSize()
        {
            // Unlisted device types get the micro size, the same as phones and most tablets.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mobile:
                case DeviceType.mts7:
                case DeviceType.mts10:
                case DeviceType.tablet4_3:
                    return UIMeasure.MicroFontSize_Default;
                case DeviceType.tablet16_9:
                    return UIMeasure.SmallFontSize_Default;
                case DeviceType.mts4:
                    return UIMeasure.MediumFontSize_Default;
                default:
                    return UIMeasure.MicroFontSize_Default;
            }
        }

        private Rectangle SetPartial()
        {
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mobile:
                    return new Rectangle(0, 0, 1, 1);
                case DeviceType.mts7:
                case DeviceType.tablet16_9:
                    return UIMeasure.Partial4;
                case DeviceType.mts10:
                case DeviceType.tablet4_3:
                case DeviceType.mts4:
                    return UIMeasure.Partial5;
                default:
                    return UIMeasure.Partial4;
            }
        }

        private Rectangle SetPartialLine()
        {
            // There is no phone (mobile) case here, so the phone falls to the default PartialLine4.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts7:
                case DeviceType.tablet16_9:
                    return UIMeasure.PartialLine4;
                case DeviceType.mts10:
                case DeviceType.tablet4_3:
                case DeviceType.mts4:
                    return UIMeasure.PartialLine5;
                default:
                    return UIMeasure.PartialLine4;
            }
        }

        private double SetTextLabelFontSize()
        {
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts7:
                    return UIMeasure.MicroFontSize_Default;
                case DeviceType.mobile:
                case DeviceType.mts10:
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    return UIMeasure.SmallFontSize_Default;
                case DeviceType.mts4:
                    return UIMeasure.MediumFontSize_Default;
                default:
                    // Unlisted device types get a fixed 21 instead of a UIMeasure size.
                    return 21;
            }
        }

        private double SetTextNumberLabelFontSize()
        {
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mobile:
                    return UIMeasure.UltraFontSize_Default;
                case DeviceType.mts7:
                case DeviceType.tablet16_9:
                    return UIMeasure.BigFontSize_Default;
                case DeviceType.mts10:
                case DeviceType.tablet4_3:
                    return 32;
                case DeviceType.mts4:
                    return 40;
                default:
                    return UIMeasure.BigFontSize_Default;
            }
        }

        protected virtual void StationButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            if (_isStationButtonTapped) return;
            // The task is started without awaiting it, and the flag set inside it blocks new taps
            // until the push completes.
            StationButtonTappedAsync().ConfigureAwait(false);
        }

        private async Task StationButtonTappedAsync()
        {
            _isStationButtonTapped = true;
            var selectWeatherStation = new SelectWeatherStation(ViewModel);
            // Because of ConfigureAwait(false), the flag may be cleared after the await on a
            // thread other than the UI thread.
            await Application.Current.MainPage.Navigation.TryPushAsync(selectWeatherStation).ConfigureAwait(false);
            _isStationButtonTapped = false;
        }

        /// <summary>
        /// The tap only ever sets the shared favourite. Tapping again while this station is the
        /// favourite does nothing, so this handler never unsets it.
        /// </summary>
        protected virtual void FavoriteButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            if (!IsFavoriteStationViewing)
            {
                // The favourite lives on the widget's shared instance, so the change is visible
                // beyond this page.
                WeatherStationWidgetVm.Instance.FavoriteWeatherStationViewModel = ViewModel.SelectedWeatherStation;
                Resources["FavoriteButtonStyle"] = ViewModel.IsResetVisible ? Resources["FavoriteButtonYellowWithReset"] : Resources["FavoriteButtonYellowWithoutReset"];
            }
        }

        protected virtual void DayButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            // A tap on the button for the current view is ignored. Otherwise the view flag flips
            // and SetStyle recomputes reset visibility and every style.
            if (!ViewModel.IsAbsView)
            {
                return;
            }

            ViewModel.IsAbsView = false;
            SetStyle();
        }

        protected virtual void AbsButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            if (ViewModel.IsAbsView)
            {
                return;
            }

            ViewModel.IsAbsView = true;
            SetStyle();
        }

        protected virtual void ResetButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            ViewModel.SendResetCommand();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // The view model receives the new size before the base class handles the allocation.
            ViewModel.SetSize(width, height);
            base.OnSizeAllocated(width, height);
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.CloseCommand.Execute(null);
            // Returning true marks the back press as handled, so the page closes only through
            // CloseCommand and its once-only guard.
            return true;
        }

        /// <summary>
        /// Unsubscribes first, so no style update runs against a disposed view model, then disposes
        /// the view model through TryDispose. The base Dispose is not called.
        /// </summary>
        public override void Dispose()
        {
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.TryDispose();
        }
    }
}
