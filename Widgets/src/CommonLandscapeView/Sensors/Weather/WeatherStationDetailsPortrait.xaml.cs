/*
 * Portrait layout of the weather station details page: it passes its view model to the base page,
 * builds its XAML controls, and connects five buttons to their tap handlers only while the page is
 * on screen.
 */
using Widgets.TopBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ByMeLib.Interfaces;
using ByMeLib;
using ByMeLib.Helper;
using System.Reactive.Subjects;
using Comm;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherStationDetailsPortrait : WeatherStationDetails
    {
        public WeatherStationDetailsPortrait(WeatherStationDetailsViewModel viewModel) : base(viewModel)
        {

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps each handler attached
            // once, even when the page appears again.
            DayButton.Clicked += DayButton_Tapped;
            AbsButton.Clicked += AbsButton_Tapped;
            ResetButton.Clicked += ResetButton_Tapped;
            FavoriteButton.Clicked += FavoriteButton_Tapped;
            StationButton.Clicked += StationButton_Tapped;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Each removal matches a subscription in OnAppearing; without them, a page shown again
            // would run each handler twice per click.
            DayButton.Clicked -= DayButton_Tapped;
            AbsButton.Clicked -= AbsButton_Tapped;
            ResetButton.Clicked -= ResetButton_Tapped;
            FavoriteButton.Clicked -= FavoriteButton_Tapped;
            StationButton.Clicked -= StationButton_Tapped;
        }
    }
}
