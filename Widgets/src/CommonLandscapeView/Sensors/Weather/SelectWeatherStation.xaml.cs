/*
 * Shows a full-screen list of weather stations and lets the user pick one for a weather-station
 * details view model. The constructor builds a SelectWeatherStationViewModel from that details
 * model, and SetTemplate feeds the template its title, stations, current selection and close and
 * accept commands. A tapped cell runs the accept command with that cell's station view model,
 * which saves the choice, disposes the view model and removes the page. The tap handler is
 * attached in OnAppearing and detached in OnDisappearing.
 */
using System.Collections.Generic;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.CustomListView;
using Widgets.IconWidget.ViewModels;
using Widgets.OptionsListTemplate;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class SelectWeatherStation : ByMeContentPage
    {
        private readonly SelectWeatherStationViewModel _viewModel;

        public SelectWeatherStation(WeatherStationDetailsViewModel detailsViewModel)
        {
            InitializeComponent();
            // The page shows no navigation bar; its title comes from Template.Title, set in
            // SetTemplate.
            NavigationPage.SetHasNavigationBar(this, false);
            _viewModel = new SelectWeatherStationViewModel(detailsViewModel);
            // SetTemplate reads _viewModel, so it must run after the view model is created on the
            // line above.
            SetTemplate();
        }

        private void SetTemplate()
        {
            Template.Title
                = new List<(string title, Color color)>
                {
                    (AppResources.ChooseWeatherStationTitle, Color.White)
                };

            // Closing disposes the view model and leaves the page without saving a selection.
            Template.CloseCommand = new Command(() =>
            {
                _viewModel.TryDispose();
                Navigation?.RemovePage(this);
            });
            Template.AcceptCommand = new Command(sfdVm =>
            {
                // The parameter must be a WeatherStationViewModel; any other type makes this cast
                // throw.
                var model = (WeatherStationViewModel)sfdVm;
                _viewModel.SaveSelectedWeatherStation(model);
                _viewModel.TryDispose();
                Navigation?.RemovePage(this);
            });

            Template.CollectionList = _viewModel.Stations;
            Template.ItemSelected = _viewModel.SelectedStation;
        }

        private void OnItemTapped(object sender, EventArgsViewCellClicked eventArgs)
        {
            // The cast assumes every tapped cell is a WeatherStationControl; a null Tapped value
            // is skipped below.
            var cellClicked = (WeatherStationControl)eventArgs.Tapped;
            if (cellClicked != null)
            {
                Template.AcceptCommand?.Execute(cellClicked.WeatherStationViewModel);
            }
        }

        protected override void OnAppearing()
        {
            // Pairing this subscription with the removal in OnDisappearing keeps one handler
            // attached per visible period, so one tap runs the accept command once.
            Template.ItemTappedEvent += OnItemTapped;
            Template.OnAppearing();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            Template.ItemTappedEvent -= OnItemTapped;
            Template.OnDisappearing();

            base.OnDisappearing();
        }

        public override void Dispose()
        {
            _viewModel.TryDispose();
        }
    }
}
