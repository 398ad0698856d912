/*
 * Holds one weather station's display values and list-state flags as a bindable list item. Every
 * property setter stores its value and then raises PropertyChanged with the property's name. The
 * setters do not compare old and new values, so assigning an unchanged value still notifies
 * listeners. SelectWeatherStation reads WeatherStationViewModel from a tapped instance and passes
 * it to its accept command.
 */
using System.ComponentModel;
using ByMeLib.DataModel;
using Widgets.CustomListView;
using Widgets.IconWidget.ViewModels;


namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    public class WeatherStationControl : IItemControl, INotifyPropertyChanged
    {
        private string _uId;
        private string _name;
        private string _ambient;
        private double _temperature;
        private double _luminosity;
        private double _windSpeed;
        private string _weather;
        private bool _isClicked;
        private int _textSize;
        /// <summary>
        /// Clickable reads true on a new instance, while IsClicked and AlreadyChecked start false,
        /// the numbers start at 0 and the strings start null.
        /// </summary>
        private bool _clickable = true;
        private bool _alreadyChecked;
        /// <summary>
        /// This is the object a tap hands to the accept command in SelectWeatherStation; if it is
        /// left null, that command receives null.
        /// </summary>
        private WeatherStationViewModel _weatherStationViewModel;

        public string Uid
        {
            get => _uId;
            set
            {
                _uId = value;
                OnPropertyChanged(nameof(Uid));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Ambient
        {
            get => _ambient;
            set
            {
                _ambient = value;
                OnPropertyChanged(nameof(Ambient));
            }
        }

        /// <summary>
        /// Temperature, Luminosity and WindSpeed are stored as raw doubles, with no rounding or
        /// unit applied here.
        /// </summary>
        public double Temperature
        {
            get => _temperature;
            set
            {
                _temperature = value;
                OnPropertyChanged(nameof(Temperature));
            }
        }

        public double Luminosity
        {
            get => _luminosity;
            set
            {
                _luminosity = value;
                OnPropertyChanged(nameof(Luminosity));
            }
        }

        public double WindSpeed
        {
            get => _windSpeed;
            set
            {
                _windSpeed = value;
                OnPropertyChanged(nameof(WindSpeed));
            }
        }

        public string Weather
        {
            get => _weather;
            set
            {
                _weather = value;
                OnPropertyChanged(nameof(Weather));
            }
        }

        /// <summary>
        /// Assigning true twice raises two PropertyChanged events, because the setter does not
        /// check for equality first.
        /// </summary>
        public bool IsClicked
        {
            get => _isClicked;
            set
            {
                _isClicked = value;
                OnPropertyChanged(nameof(IsClicked));
            }
        }

        public int TextSize
        {
            get => _textSize;
            set
            {
                _textSize = value;
                OnPropertyChanged(nameof(TextSize));
            }
        }

        public bool Clickable
        {
            get => _clickable;
            set
            {
                _clickable = value;
                OnPropertyChanged(nameof(Clickable));
            }
        }

        public bool AlreadyChecked
        {
            get => _alreadyChecked;
            set
            {
                _alreadyChecked = value;
                OnPropertyChanged(nameof(AlreadyChecked));
            }
        }

        public WeatherStationViewModel WeatherStationViewModel
        {
            get => _weatherStationViewModel;
            set
            {
                _weatherStationViewModel = value;
                OnPropertyChanged(nameof(WeatherStationViewModel));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers, the null-conditional call makes this do nothing. The event is
        /// raised on whichever thread ran the setter.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
