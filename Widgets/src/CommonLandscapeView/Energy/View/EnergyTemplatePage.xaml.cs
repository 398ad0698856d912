using System;
using System.Collections.ObjectModel;
using Widgets.CustomButton;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// Frame shared by the energy pages: the two titles, the chart on top, the pages of widgets in a
    /// carousel below and a close button that only raises CloseButtonEvent; the page decides what
    /// closing means.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnergyTemplatePage : ByMeContentView
    {
        public event EventHandler CloseButtonEvent;

        public EnergyTemplatePage()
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

        /// <summary>
        /// Pages are shown as they are: adding to or clearing the collection shows at once.
        /// </summary>
        public ObservableCollection<Xamarin.Forms.View> CarouselPages
        {
            get => (ObservableCollection<Xamarin.Forms.View>)Carousel.ItemsSource;
            set => Carousel.ItemsSource = value;
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e) =>
            CloseButtonEvent?.Invoke(this, EventArgs.Empty);

        public override void Dispose() =>
            CloseButton.Clicked -= OnCloseButtonClicked;
    }
}
