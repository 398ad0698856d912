using ByMeLib.DataModel;
using Widgets.IconWidget.ViewModels;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    /// <summary>
    /// Icon view model of one weather station; its Model carries the states the widget and the
    /// details page read.
    /// </summary>
    public class WeatherStationViewModel : IconWidgetViewModel
    {
        public WeatherStationViewModel(ISystemFunction station) : base(station)
        {
        }
    }
}
