/*
 * Hosts an energy storage screen whose chart and carousel are filled with fixed values when the
 * page is built. The page closes itself once, from either the template's close button or the
 * hardware back button. The constructor sets up the shared Template, builds a StackLineChart and a
 * carousel of LineWidget tiles, then loads the chart's single line. The close handler is attached
 * only while the page is visible, and both close paths share one flag so the page is removed at
 * most once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ByMeLib.Resx;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.CommonLandscapeView.Energy.View;
using System.Threading.Tasks;

namespace Widgets.CommonLandscapeView.Energy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccumuloPage : ByMeContentPage
    {
        private readonly StackLineChart _chart;
        /// <summary>
        /// Set by the first close or back press and never cleared, so later presses are ignored and
        /// the page is not removed twice.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;

        public AccumuloPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            Template.TitlePageText = AppResources.ConsumoTitlePage;
            Template.SecondTitlePageText = AppResources.ConsumoSecondTitlePage;

            // The axis runs from 0 to 6 with no summary bar; the line itself is supplied later by
            // SetChartValues.
            _chart = new StackLineChart
            {
                ShowSummBar = false,
                Title = "Accumulo istantaneo (kW)",
                IntervalValue = 9,
                StartValue = 0,
                EndValue = 6,
            };

            Template.ChartView = _chart;

            CreatePageForCarousel();
            SetChartValues();
        }

        private void SetChartValues()
        {
            // A single line from 0 to 2.26, drawn with a pair of colours.
            _chart.Values = new ObservableCollection<StackChartLine>
            {
                new StackChartLine
                {
                    StartValue = 0,
                    EndValue = 2.26M,
                    Colors = new SKColor[]{SKColor.Parse("#3fd0e7"), SKColor.Parse("#227ee8") },
                    Legend = "accumulo"
                },
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed here and removed in OnDisappearing, so a hidden page stops reacting to
            // the shared template's close button.
            Template.CloseButtonEvent += Template_CloseButtonEvent;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Template.CloseButtonEvent -= Template_CloseButtonEvent;
            Dispose();
        }

        private async void Template_CloseButtonEvent(object sender, EventArgs e)
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                await Task.Delay(250);
                Navigation.RemovePage(this);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                // The removal is queued on the main thread. Returning true below tells
                // Xamarin.Forms the press is handled, so the default back navigation does not also
                // pop the page.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(250);
                    Navigation.RemovePage(this);
                });
            }
            return true;
        }

        private void CreatePageForCarousel()
        {
            ObservableCollection<Xamarin.Forms.View> pages = new ObservableCollection<Xamarin.Forms.View>();
            pages.Add(new LineWidgetGrid());

            List<(string, double)> pageValues = new List<(string, double)>()
            {
                ("boiler", 2.45),
                ("batterie", 2.8),
                ("boiler", 2.45),
                ("batterie", 2.8),
                ("boiler", 2.45),
                ("batterie", 2.8),
                ("boiler", 2.45),
                ("batterie", 2.8)
            };

            // Index of the carousel page currently being filled.
            int x = 0;
            for (int i = 0; i < pageValues.Count; i++)
            {
                var trackView = new LineWidget
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Category = LineWidgetCategory.Accumulo,
                    Value = pageValues[i].Item2,
                    WidgetTitle = pageValues[i].Item1
                };

                // Each page holds six tiles, in columns 0 to 5, and a new grid starts at every
                // multiple of six after zero. With the eight values, i 0 to 5 fill page 0, i 6
                // opens page 1 in column 0 and i 7 goes to column 1, giving two pages.
                if (i % 6 == 0 && i > 0)
                {
                    x++;
                    pages.Add(new LineWidgetGrid());
                    ((LineWidgetGrid)pages[x]).InternalGrid.Children.Add(trackView, i % 6, 0);
                }
                else
                {
                    ((LineWidgetGrid)pages[x]).InternalGrid.Children.Add(trackView, i % 6, 0);
                }
            }

            Template.CarouselPages = pages;
        }


        public override void Dispose()
        {
           
        }
    }
}
