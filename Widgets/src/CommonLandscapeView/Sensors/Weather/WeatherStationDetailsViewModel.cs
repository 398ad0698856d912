using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.SFUtils;
using Realms;
using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    /// <summary>
    /// Values of the weather station shown in the details page: the measured temperature, wind
    /// and luminosity, with the daily or the absolute minimum and maximum beside them. The values
    /// follow the station's states as they change.
    /// </summary>
    public class WeatherStationDetailsViewModel : BaseViewModel, IDisposable
    {
        private readonly Realm _realm;
        private readonly IDisposable _stationsSubscription;
        private readonly bool _isFromFavorite;
        private WeatherStationViewModel _selectedWeatherStation;
        private bool _isAbsView;
        private bool _isFromSelectionWeatherPage;
        private bool _isResetVisible;
        private bool _isFromFavoriteAndMoreThanOneStation;
        private Rectangle _mainLayoutBounds;
        private Rectangle _partialLineBounds;
        private double _titleLabelFontSize;
        private double _textLabelValueFontSize;
        private double _textLabelFontSize;
        private string _dayIcon;
        private Thickness _marginGrid;
        private ICommand _closeCommand;
        private string _tempValueLeftSide;
        private string _tempValueCenterSide;
        private string _tempValueRightSide;
        private string _windValueLeftSide;
        private string _windValueRightSide;
        private string _lumValueLeftSide;
        private string _lumValueRightSide;
        private string _weatherSVGImage;

        /// <summary>
        /// isFromFavorite: opened from the favourite station widget, which lets the user pick
        /// another station or make this one the favourite.
        /// </summary>
        public WeatherStationDetailsViewModel(WeatherStationViewModel station, bool isFromFavorite)
        {
            _isFromFavorite = isFromFavorite;
            _realm = ByMeRealmProvider.GetRealm();
            var stations = Queries.GetOrderedWeatherStations(_realm);
            IsFromFavoriteAndMoreThanOneStation = isFromFavorite && stations.Count() > 1;
            _stationsSubscription = stations.SubscribeForNotifications(OnStationsChanged);
            SelectedWeatherStation = station;
        }

        /// <summary>The details page for the device: portrait on phones, landscape elsewhere.</summary>
        public WeatherStationDetails Page => UIMeasure.DeviceType == DeviceType.mobile
            ? (WeatherStationDetails)new WeatherStationDetailsPortrait(this)
            : new WeatherStationDetailsLandscape(this);

        public WeatherStationViewModel SelectedWeatherStation
        {
            get => _selectedWeatherStation;
            set
            {
                _selectedWeatherStation = value;
                Title = value?.Title;
                OnPropertyChanged(nameof(SelectedWeatherStation));
                UpdateValues();
            }
        }

        /// <summary>Absolute minimum and maximum instead of the daily ones.</summary>
        public bool IsAbsView
        {
            get => _isAbsView;
            set
            {
                SetProperty(ref _isAbsView, value);
                UpdateValues();
            }
        }

        public bool IsFromSelectionWeatherPage
        {
            get => _isFromSelectionWeatherPage;
            set => SetProperty(ref _isFromSelectionWeatherPage, value);
        }

        /// <summary>Only the absolute values can be reset, and only by a station that has the command.</summary>
        public bool IsResetActivated => WeatherStationData.RetrieveAbsResetCommand(SelectedWeatherStation?.Model) != null;

        public bool IsResetVisible
        {
            get => _isResetVisible;
            set => SetProperty(ref _isResetVisible, value);
        }

        public bool IsFromFavoriteAndMoreThanOneStation
        {
            get => _isFromFavoriteAndMoreThanOneStation;
            set => SetProperty(ref _isFromFavoriteAndMoreThanOneStation, value);
        }

        public Rectangle MainLayoutBounds { get => _mainLayoutBounds; set => SetProperty(ref _mainLayoutBounds, value); }
        public Rectangle PartialLineBounds { get => _partialLineBounds; set => SetProperty(ref _partialLineBounds, value); }
        public double TitleLabelFontSize { get => _titleLabelFontSize; set => SetProperty(ref _titleLabelFontSize, value); }
        public double TextLabelValueFontSize { get => _textLabelValueFontSize; set => SetProperty(ref _textLabelValueFontSize, value); }
        public double TextLabelFontSize { get => _textLabelFontSize; set => SetProperty(ref _textLabelFontSize, value); }
        public string DayIcon { get => _dayIcon; set => SetProperty(ref _dayIcon, value); }
        public Thickness MarginGrid { get => _marginGrid; set => SetProperty(ref _marginGrid, value); }
        public ICommand CloseCommand { get => _closeCommand; set => SetProperty(ref _closeCommand, value); }

        public string TemperatureUnit => WeatherStationData.CurrentTemperatureUnit;
        /// <summary>Titles of the minimum and maximum columns; the resources hold no text for them.</summary>
        public string MinAbsoluteTitleLabel => IsAbsView ? "Min abs" : "Min";
        public string MaxAbsoluteTitleLabel => IsAbsView ? "Max abs" : "Max";

        public string TempValueLeftSide { get => _tempValueLeftSide; set => SetProperty(ref _tempValueLeftSide, value); }
        public string TempValueCenterSide { get => _tempValueCenterSide; set => SetProperty(ref _tempValueCenterSide, value); }
        public string TempValueRightSide { get => _tempValueRightSide; set => SetProperty(ref _tempValueRightSide, value); }
        public string WindValueLeftSide { get => _windValueLeftSide; set => SetProperty(ref _windValueLeftSide, value); }
        public string WindValueRightSide { get => _windValueRightSide; set => SetProperty(ref _windValueRightSide, value); }
        public string LumValueLeftSide { get => _lumValueLeftSide; set => SetProperty(ref _lumValueLeftSide, value); }
        public string LumValueRightSide { get => _lumValueRightSide; set => SetProperty(ref _lumValueRightSide, value); }
        public string WeatherSVGImage { get => _weatherSVGImage; set => SetProperty(ref _weatherSVGImage, value); }

        /// <summary>
        /// Left: the measured values; centre and right: the minimum and maximum of the day or, in
        /// the absolute view, the absolute ones. A missing state shows as an empty value.
        /// </summary>
        private void UpdateValues()
        {
            var sf = SelectedWeatherStation?.Model;
            TempValueLeftSide = Format(WeatherStationData.RetrieveCurrentTemperature(sf), WeatherStationData.TemperatureByCurrentTemperatureUnit);
            TempValueCenterSide = Format(IsAbsView ? WeatherStationData.RetrieveAbsMinTemperature(sf) : WeatherStationData.RetrieveDailyMinTemperature(sf), WeatherStationData.TemperatureByCurrentTemperatureUnit);
            TempValueRightSide = Format(IsAbsView ? WeatherStationData.RetrieveAbsMaxTemperature(sf) : WeatherStationData.RetrieveDailyMaxTemperature(sf), WeatherStationData.TemperatureByCurrentTemperatureUnit);
            WindValueLeftSide = Format(WeatherStationData.RetrieveCurrentWindSpeed(sf), WeatherStationData.WindSpeedByKilometersPerHour);
            WindValueRightSide = Format(IsAbsView ? WeatherStationData.RetrieveAbsMaxWindSpeed(sf) : WeatherStationData.RetrieveDailyMaxWindSpeed(sf), WeatherStationData.WindSpeedByKilometersPerHour);
            LumValueLeftSide = Format(WeatherStationData.RetrieveCurrentBrightness(sf), WeatherStationData.LuminosityByCulture);
            var condition = sf == null ? null : WeatherStationData.RetrieveWeatherCondition(sf);
            LumValueRightSide = condition?.Condition ?? string.Empty;
            WeatherSVGImage = condition?.Icon;
            OnPropertyChanged(nameof(MinAbsoluteTitleLabel));
            OnPropertyChanged(nameof(MaxAbsoluteTitleLabel));
            OnPropertyChanged(nameof(TemperatureUnit));
        }

        private static string Format(string value, Func<string, string> format) => value == null ? string.Empty : format(value);

        private void OnStationsChanged(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null || changes == null)
                return;
            IsFromFavoriteAndMoreThanOneStation = _isFromFavorite && sender.Count > 1;
            var uid = SelectedWeatherStation?.Model?.Uid;
            var station = uid == null ? null : sender.FirstOrDefault(s => s.Uid == uid);
            if (station != null)
            {
                SelectedWeatherStation.Update(station);
                UpdateValues();
            }
        }

        /// <summary>Asks the station to clear its absolute minimum and maximum.</summary>
        public void SendResetCommand()
        {
            var sf = SelectedWeatherStation?.Model;
            var command = WeatherStationData.RetrieveAbsResetCommand(sf);
            ConnectionSetupService.Instance.SendCommand("Execute", command, sf?.GatewayUid);
        }

        public void Dispose()
        {
            _stationsSubscription.TryDispose();
            _realm.TryDispose();
        }
    }
}
