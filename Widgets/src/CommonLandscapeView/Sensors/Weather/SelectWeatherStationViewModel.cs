/*
 * Lists the weather stations stored in a Realm database as selectable entries and writes the
 * user's choice into a shared details view model. The constructor opens a Realm and fills Stations
 * straight away. SelectedStation matches by Uid against the details model's current station.
 * Dispose releases the Realm opened in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.Database;
using static ByMeLib.ExtensionsAndUtils.ObjectExtensions;
using Realms;
using Swordfish.NET.General;
using Widgets.CustomListView;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    public class SelectWeatherStationViewModel : BaseViewModel, IDisposable
    {
        private readonly Realm _realm;
        private readonly WeatherStationDetailsViewModel _detailsViewModel;
        public ObservableCollection<IItemControl> Stations { get; private set; }
        public IItemControl SelectedStation
        {
            get
            {
                // Recomputed on every read, so it follows the details model's current station;
                // yields null when no entry's Uid matches.
                return Stations?.Cast<WeatherStationControl>().FirstOrDefault(c => c.Uid == _detailsViewModel?.SelectedWeatherStation?.Model?.Uid);
            }
        }

        public SelectWeatherStationViewModel(WeatherStationDetailsViewModel detailsViewModel)
        {
            _detailsViewModel = detailsViewModel;
            _realm = ByMeRealmProvider.GetRealm();
            GetWeatherStations();
        }

        private void GetWeatherStations()
        {
            var observableStations = new ObservableCollection<IItemControl>();
            // ToList runs the Realm query before projection, then each station becomes a view
            // model wrapped in a list control carrying its Uid.
            Queries.GetOrderedWeatherStations(_realm).ToList()
                .Select(sf => new WeatherStationViewModel(sf))
                .Select(vm => new WeatherStationControl
                {
                    Name = vm.Title,
                    Uid = vm.Model?.Uid,
                    WeatherStationViewModel = vm
                })
                .ForEach(wsc =>
                {
                    observableStations.Add(wsc);
                });
            Stations = observableStations;
        }

        public void SaveSelectedWeatherStation(WeatherStationViewModel stationViewModel)
        {
            if (stationViewModel?.Model != null && _detailsViewModel != null)
            {
                // Choosing the station that is already selected changes nothing, so the flag and
                // selection are set only on a real change.
                if (_detailsViewModel.SelectedWeatherStation?.Model?.Uid != stationViewModel.Model.Uid)
                {
                    _detailsViewModel.IsFromSelectionWeatherPage = true;
                    _detailsViewModel.SelectedWeatherStation = stationViewModel;
                }
            }
        }

        public void Dispose()
        {
            _realm.TryDispose();
        }
    }
}
