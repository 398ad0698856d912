/*
 * Shows the weather station details page in landscape, reusing the base page and view model. The
 * constructor builds the layout and then indents the device name, while the button handlers are
 * attached only while the page is on screen.
 */
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Widgets.TopBar;
using Xamarin.Forms;
using static ByMeLib.Constants;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    public partial class WeatherStationDetailsLandscape : WeatherStationDetails
    {
        public WeatherStationDetailsLandscape(WeatherStationDetailsViewModel viewModel) : base(viewModel)
        {
            // This must run before HandleGraphicalDetails, because KnxDeviceName only exists after
            // the layout is built.
            InitializeComponent();

            HandleGraphicalDetails();
        }

        private void HandleGraphicalDetails()
        {
            // Left margin only, scaled to cell width: a width of 200 gives 45.2.
            KnxDeviceName.Margin = new Thickness(UIMeasure.DynamicCellWidth * 0.226, 0, 0, 0);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removals in OnDisappearing, so each reappearance leaves a single
            // subscription per button rather than stacking duplicates.
            DayButton.Clicked += DayButton_Tapped;
            AbsButton.Clicked += AbsButton_Tapped;
            ResetButton.Clicked += ResetButton_Tapped;
            FavoriteButton.Clicked += FavoriteButton_Tapped;
            StationButton.Clicked += StationButton_Tapped;
            CloseButton.Clicked += CloseButton_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DayButton.Clicked -= DayButton_Tapped;
            AbsButton.Clicked -= AbsButton_Tapped;
            ResetButton.Clicked -= ResetButton_Tapped;
            FavoriteButton.Clicked -= FavoriteButton_Tapped;
            StationButton.Clicked -= StationButton_Tapped;
            CloseButton.Clicked -= CloseButton_Clicked;
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // If no close command is set, the click does nothing.
            ViewModel.CloseCommand?.Execute(null);
        }
    }
}
