using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.Sensors;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.SensorRow
{
    public partial class SensorsRowModel
    {
        partial void OpenSetPointPage() => Application.Current?.MainPage?.Navigation.TryPushAsync(new SetPointPage(SensorData));
    }
}
