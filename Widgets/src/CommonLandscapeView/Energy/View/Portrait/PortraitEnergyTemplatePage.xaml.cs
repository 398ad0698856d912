using System;
using System.Collections.ObjectModel;
using Widgets.CustomButton;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View.Portrait
{
    /// <summary>
    /// Portrait frame of the energy pages: titles, the chart, then the widgets in a grid of
    /// GridColumn columns (2 unless the page asks otherwise) and a close button that only raises
    /// CloseButtonEvent.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitEnergyTemplatePage : ByMeContentView
    {
        public event EventHandler CloseButtonEvent;

        public PortraitEnergyTemplatePage()
        {
            InitializeComponent();
            CloseButton.Clicked += OnCloseButtonClicked;
        }

        public string TitlePageText
        {
            get => TitleLabel.Text;
            set => TitleLabel.Text = value;
        }

        public string SecondTitlePageText
        {
            get => SecondTitleLabel.Text;
            set => SecondTitleLabel.Text = value;
        }

        public Xamarin.Forms.View ChartView
        {
            get => ChartContainer.Content;
            set => ChartContainer.Content = value;
        }

        public int GridColumn
        {
            get => WidgetsLayout.Span;
            set => WidgetsLayout.Span = value;
        }

        public ObservableCollection<Xamarin.Forms.View> CarouselPages
        {
            get => (ObservableCollection<Xamarin.Forms.View>)WidgetsView.ItemsSource;
            set => WidgetsView.ItemsSource = value;
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e) =>
            CloseButtonEvent?.Invoke(this, EventArgs.Empty);

        public override void Dispose() =>
            CloseButton.Clicked -= OnCloseButtonClicked;
    }
}
