using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Sensors.Weather
{
    /// <summary>
    /// Top-bar widget of the favourite weather station: its weather icon, temperature and name,
    /// read from WeatherStationWidgetVm. A tap opens the station's details. It shows only when
    /// asked to (IsWeatherWidgetVisible) and a station is installed.
    /// </summary>
    public class WeatherStationWidget : ByMeContentView
    {
        public static readonly BindableProperty IsWeatherWidgetVisibleProperty = BindableProperty.Create(
            nameof(IsWeatherWidgetVisible), typeof(bool), typeof(WeatherStationWidget), false,
            propertyChanged: (b, o, n) => ((WeatherStationWidget)b).UpdateVisibility());

        private readonly WeatherStationWidgetVm _viewModel = WeatherStationWidgetVm.Instance;
        private readonly TapGestureRecognizer _tap = new TapGestureRecognizer();

        public bool IsWeatherWidgetVisible
        {
            get => (bool)GetValue(IsWeatherWidgetVisibleProperty);
            set => SetValue(IsWeatherWidgetVisibleProperty, value);
        }

        public WeatherStationWidget()
        {
            BindingContext = _viewModel;
            var icon = new SvgButton { WidthRequest = 40, HeightRequest = 40, InputTransparent = true };
            icon.SetBinding(SvgButton.ImageProperty, nameof(WeatherStationWidgetVm.WeatherSVGImage));
            var temperature = new Label { TextColor = Color.White, VerticalTextAlignment = TextAlignment.Center };
            temperature.SetBinding(Label.TextProperty, nameof(WeatherStationWidgetVm.Temperature));
            var name = new Label { TextColor = Color.White, FontSize = 12, LineBreakMode = LineBreakMode.TailTruncation };
            name.SetBinding(Label.TextProperty, nameof(WeatherStationWidgetVm.StationName));
            Content = new StackLayout
            {
                Spacing = 0,
                Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { icon, temperature } }, name }
            };
            _tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeatherStationWidgetVm.TapCommand));
            GestureRecognizers.Add(_tap);
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            UpdateVisibility();
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WeatherStationWidgetVm.AnyWeatherStationInstalled))
                Device.BeginInvokeOnMainThread(UpdateVisibility);
        }

        private void UpdateVisibility() => IsVisible = IsWeatherWidgetVisible && _viewModel.AnyWeatherStationInstalled;

        public override void Dispose()
        {
            _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            GestureRecognizers.Remove(_tap);
        }
    }
}
