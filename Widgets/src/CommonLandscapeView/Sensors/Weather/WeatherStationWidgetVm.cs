/*
 * Backs a widget that shows the favourite weather station's temperature, name and condition icon
 * through a single shared instance. The constructor queues two Realm subscriptions, one on the
 * ordered station list and one on device info. When stations change, the widget either picks the
 * favourite, which is the stored id matched under FavWeatherStationKey or else the first station,
 * or refreshes from the current favourite when none exist. Assigning
 * FavoriteWeatherStationViewModel disposes the previous one, persists a changed id and refreshes
 * the display properties. Dispose releases the subscriptions and clears the shared instance.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using ByMeLib.SFUtils;
using ByMeLib.UserManager;
using Comm.Log;
using Realms;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    public sealed class WeatherStationWidgetVm : BaseViewModel, IDisposable
    {
        // --> STATIC FIELDS & PROPERTIES
        private const string STATION_KEY = "FavStationIdsf";
        /// <summary>
        /// These handles are set from the ContinueWith callbacks in the constructor, so they stay
        /// null until the queued subscription tasks finish.
        /// </summary>
        private IDisposable _stationsSubscriptionDisposable;
        private IDisposable _deviceInfoSubscriptionDisposable;
        /// <summary>
        /// Caches the favourite id last read or written, so SaveFavoriteWeatherStation writes to
        /// DataManager only when the id changes.
        /// </summary>
        private string _favStationId;
        private WeatherStationViewModel _weatherStationSelectedViewModel;
        private static WeatherStationWidgetVm _instance;
        private string _temperature;
        private string _stationName;
        private string _weatherSVGImage;
        private bool _anyWeatherStationInstalled;
        private Thickness _paddingButton;

        public WeatherStationViewModel FavoriteWeatherStationViewModel
        {
            get => _weatherStationSelectedViewModel;
            set => SaveFavoriteWeatherStation(value);
        }

        /// <summary>
        /// The steps run in this order: dispose the old model, store the new one, persist its id if
        /// it changed, then refresh Temperature, StationName and WeatherSVGImage. A null value
        /// skips persistence, and StationName becomes null.
        /// </summary>
        private void SaveFavoriteWeatherStation(WeatherStationViewModel value)
        {
            if (_weatherStationSelectedViewModel != null)
            {
                _weatherStationSelectedViewModel.TryDispose();
                _weatherStationSelectedViewModel = null;
            }

            _weatherStationSelectedViewModel = value;

            if (_weatherStationSelectedViewModel != null
                && _favStationId != _weatherStationSelectedViewModel.Idsf)
            {
                DataManager.UpdateDeviceFavoriteWeatherStation(CurrentUserUid, DomoticGatewayId, STATION_KEY, 
                                                               _weatherStationSelectedViewModel.Idsf);

                _favStationId = _weatherStationSelectedViewModel.Idsf;
            }

            RetrieveWeatherStationData(_weatherStationSelectedViewModel);
        }

        /// <summary>
        /// The instance is created on first read. Because Dispose sets _instance to null, the next
        /// read builds a fresh instance with new subscriptions.
        /// </summary>
        public static WeatherStationWidgetVm Instance => _instance ??
            (_instance = new WeatherStationWidgetVm());


        public string Temperature
        {
            get
            {
                // A null backing value shows as an empty string. Otherwise the value is truncated
                // for the current unit and the unit symbol is appended.
                return _temperature == null ? "" : 
                    $"{WeatherStationData.TruncatedTemperatureByCurrentTemperatureUnit(_temperature)} {WeatherStationData.CurrentTemperatureUnit}";
            }
            set => SetProperty(ref _temperature, value);
        }

        public string StationName
        {
            get => _stationName;
            set => SetProperty(ref _stationName, value);
        }

        public string WeatherSVGImage
        {
            get => _weatherSVGImage;
            set => SetProperty(ref _weatherSVGImage, value);
        }

        public bool AnyWeatherStationInstalled
        {
            get => _anyWeatherStationInstalled;
            set => SetProperty(ref _anyWeatherStationInstalled, value);
        }

        public Thickness PaddingButton
        {
            get => _paddingButton;
            set => SetProperty(ref _paddingButton, value); 
        }

        /// <summary>
        /// Each read returns a new Command, which opens the details page for whichever station is
        /// the favourite at tap time.
        /// </summary>
        public ICommand TapCommand => new Command(()=>
        {
            var vm = new WeatherStationDetailsViewModel(FavoriteWeatherStationViewModel, true);
            Xamarin.Forms.Application.Current.MainPage.Navigation.TryPushAsync(vm.Page);
        });

        /// <summary>
        /// A null command is ignored, and a command runs only when CanExecute(null) returns true.
        /// </summary>
        public ICommand OnTap => new Command<ICommand>(command =>
        {
            if (command == null)
                return;
            if (command.CanExecute(null))
                command.Execute(null);
        });

        public bool IsMTS4 => UIMeasure.DeviceType == DeviceType.mts4;
        public bool IsNotMobileAndNotMTS4 => !IsMTS4 && !IsMobile;

        public string DomoticGatewayId => ByMeLibUtils.GetP378AgDuid();

        public string CurrentUserUid => UserManager.Instance?.CurrentUser?.Uuid;

        /// <summary>
        /// Joins the user uid, the gateway id and STATION_KEY with underscores. It is compared with
        /// the Uid of each FavoriteWeatherStations entry to find this user's and gateway's
        /// favourite.
        /// </summary>
        public string FavWeatherStationKey => $"{CurrentUserUid}_{DomoticGatewayId}_{STATION_KEY}";

        private WeatherStationWidgetVm()
        {
            RealmAsyncServiceProvider.Instance.QueueSubscriptionAsync(Queries.GetOrderedWeatherStations, StationsSubscription)
                .ContinueWith(x => _stationsSubscriptionDisposable = x.Result);

            RealmAsyncServiceProvider.Instance.QueueSubscriptionAsync(Queries.GetDeviceInfo, DeviceInfoSubscription)
                .ContinueWith(x => _deviceInfoSubscriptionDisposable = x.Result);
        }

        private void DeviceInfoSubscription(IRealmCollection<DeviceInfoData> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
                return;
            
            // Temperature is cleared first and then recomputed from the current favourite, so any
            // device-info change refreshes the shown temperature.
            if (changes != null)
            {
                Temperature = null;
                RetrieveWeatherStationData(FavoriteWeatherStationViewModel);
            }
        }

        private void StationsSubscription(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            LogBroker.Instance.TraceDebug($"[WeatherStation] WeatherStationWidgetVm -> StationsSubscription PRE " +
                            $"| errors = {error != null} | changes is null? {changes == null}");
            
            if (error != null)
                return;

            // A null sender makes the comparison false, so it counts as no stations installed.
            AnyWeatherStationInstalled = sender?.Count > 0;

            if (AnyWeatherStationInstalled)
            {
                RetrieveFavoriteWeatherStation(sender);
            }
            else
            {
                RetrieveWeatherStationData(FavoriteWeatherStationViewModel);
            }
            
            LogBroker.Instance.TraceDebug($"[WeatherStation] WeatherStationWidgetVm -> StationsSubscription POST");
        }

        /// <summary>
        /// Reads the stored favourite id from the first DeviceInfoData row. If that id matches no
        /// station, it falls back to the first station. For example, with stations S1 and S2, a
        /// stored S2 selects S2, and a missing id selects S1.
        /// </summary>
        private void RetrieveFavoriteWeatherStation(IRealmCollection<SystemFunctionData> iStations)
        {
            var realm = ByMeRealmProvider.GetRealm();
            
            var deviceInfo = Queries.GetDeviceInfo(realm).ToList();
            var favoriteStationId = deviceInfo
                                    ?.FirstOrDefault()
                                    ?.FavoriteWeatherStations
                                    ?.ToList()
                                    ?.Where(station => station.Uid == FavWeatherStationKey)
                                    ?.FirstOrDefault()
                                    ?.WeatherStationId;
            // _favStationId is set before the property is assigned, so a matching favourite causes
            // no write. With the fallback, a stored null differs from S1's id, so S1 gets
            // persisted.
            _favStationId = favoriteStationId;

            var stationList = iStations?.ToList();
            var selectedStation = stationList?.Find(s => s.Id == _favStationId) 
                                  ?? stationList?.FirstOrDefault();

            FavoriteWeatherStationViewModel.TryDispose();
            FavoriteWeatherStationViewModel = new WeatherStationViewModel(selectedStation);
                   
            stationList.TryDispose();
            deviceInfo.TryDispose();
            realm.TryDispose();
        }

        /// <summary>
        /// A null sfdVm passes a null model to WeatherStationData and sets StationName to null.
        /// </summary>
        private void RetrieveWeatherStationData(WeatherStationViewModel sfdVm)
        {
            Temperature = WeatherStationData.RetrieveCurrentTemperature(sfdVm?.Model);
            StationName = sfdVm?.Title;
            WeatherSVGImage = WeatherStationData.RetrieveWeatherCondition(sfdVm?.Model)?.Icon;
        }

        public void Dispose()
        {
            FavoriteWeatherStationViewModel.TryDispose();
            _stationsSubscriptionDisposable.TryDispose();
            _deviceInfoSubscriptionDisposable.TryDispose();
            _weatherStationSelectedViewModel.TryDispose();
            // Clearing _instance lets Instance build a new view model on its next read.
            _instance = null;
        }
    }
}
