using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.IconWidget.ViewModels;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    /// <summary>
    /// Icon view model of one weather station: its Title is the station's name; its Model carries
    /// the states the widget and the details page read.
    /// </summary>
    public class WeatherStationViewModel : IconWidgetViewModel
    {
        public WeatherStationViewModel(ISystemFunction station) : base(station)
        {
            Title = (station as ILocalizeable)?.TryGetLocalizedName();
        }
    }
}
