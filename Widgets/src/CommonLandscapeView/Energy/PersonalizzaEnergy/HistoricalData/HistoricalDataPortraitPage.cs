using System;
using System.Threading.Tasks;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.LineChartWidget;
using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.HistoricalData
{
    /// <summary>
    /// The historical data of an energy category on a phone: the same view model and line chart
    /// as HistoricalDataPage, with its title above; a swipe on the chart moves the period shown.
    /// </summary>
    public sealed class HistoricalDataPortraitPage : ByMeContentPage
    {
        private readonly HistoricalDataPageVm _viewModel;
        private readonly ByMeLineChart _chart;
        private readonly IDisposable _swipeDisposable;

        public HistoricalDataPortraitPage(EnergyCategory category)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new HistoricalDataPageVm(category);
            _viewModel.CloseCommand = new Command(() =>
            {
                Navigation.RemovePage(this);
                Dispose();
            });

            _chart = new ByMeLineChart
            {
                SecondaryAxisTitle = _viewModel.UnitMeasureSelectedLabel,
                DateTimeAxisFrequency = _viewModel.DateTimeAxisFrequency,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            _chart.SetBinding(ByMeLineChart.ItemsSourceProperty, nameof(HistoricalDataPageVm.ItemsSource));
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            _swipeDisposable = _chart.CustomZoomPanBehaviours.PerformedSwipe.Subscribe(direction =>
                Task.Run(() => _viewModel.ChangeSelectedWindow(direction)));

            var title = new Label { TextColor = Color.White, FontSize = UIMeasure.BigFontSize_Default };
            title.SetBinding(Label.TextProperty, nameof(BaseViewModel.Title));
            var layout = new StackLayout { BackgroundColor = UIHelper.DarkGray };
            layout.Children.Add(title);
            layout.Children.Add(_chart);
            Content = layout;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HistoricalDataPageVm.DateTimeAxisFrequency))
                _chart.DateTimeAxisFrequency = _viewModel.DateTimeAxisFrequency;
            else if (e.PropertyName == nameof(HistoricalDataPageVm.UnitMeasureSelectedLabel))
                _chart.SecondaryAxisTitle = _viewModel.UnitMeasureSelectedLabel;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
                _viewModel.SetSize(width, height);
        }

        protected override bool OnBackButtonPressed()
        {
            _viewModel.CloseCommand.Execute(null);
            return true;
        }

        public override void Dispose()
        {
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            _swipeDisposable.TryDispose();
            _viewModel.TryDispose();
            _chart.TryDispose();
        }
    }
}
