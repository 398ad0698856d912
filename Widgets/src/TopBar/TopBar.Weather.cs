using Widgets.CommonLandscapeView.Sensors.Weather;
using Xamarin.Forms;

namespace Widgets.TopBar
{
    public partial class TopBar
    {
        partial void CreateWeatherStationWidget(ContentView slot)
        {
            var widget = new WeatherStationWidget();
            widget.SetBinding(WeatherStationWidget.IsWeatherWidgetVisibleProperty, new Binding(nameof(IsWeatherWidgetVisible), source: this));
            slot.Content = widget;
        }
    }
}
