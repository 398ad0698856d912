/*
 * Shows a page of energy loads and a power-exchange chart, rebuilt from the local database. The
 * constructor runs FeedData once and then every seven seconds on the main thread. Each pass opens
 * a realm, disposes and rebuilds the carousel of load icons, updates the one reused chart from the
 * first load-control function, and disposes the realm. Tapping an icon opens one LoadExclusion
 * page at a time. The close button and the back button share a flag so teardown runs once: it
 * waits 250 ms, disposes the chart, removes the page and stops the refresh timer through Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Common;
using SkiaSharp;
using Widgets.CommonLandscapeView.Energy.View;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable 1591

namespace Widgets.CommonLandscapeView.Energy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrelievoPage : ByMeContentPage
    {
        /// <summary>
        /// Shared by the close button and the back button and never cleared, so teardown runs at
        /// most once per page.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;
        /// <summary>
        /// Set while a LoadExclusion page is open and cleared by Page_OnPageClosed, so repeated
        /// taps push only one page.
        /// </summary>
        private bool _loadExclusionAlreadyOpen;

        /// <summary>
        /// Created once and reused by every refresh; each pass replaces only its values, bounds and
        /// range.
        /// </summary>
        private readonly StackLineChart _chart;
        /// <summary>
        /// Timer subscription that drives the periodic refresh; Dispose is the only place that ends
        /// it.
        /// </summary>
        private IDisposable FeedDataSub { get; }

        public PrelievoPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            Template.TitlePageText = AppResources.PrelievoTitlePage;
            Template.SecondTitlePageText = AppResources.PrelievoSecondTitlePage;

            _chart = new StackLineChart
            {
                ShowSummBar = false,
                Title = AppResources.PrelievoStackLineChartTitle,
                SecondTitle = AppResources.PrelievoStackLineChartSubtitle
            };

            _isCloseButtonAlreadyClicked = false;
            _loadExclusionAlreadyOpen = false;

            FeedData();
            // Interval callbacks run off the UI thread, so each tick is marshalled to the main
            // thread before it touches views.
            FeedDataSub = Observable.Interval(TimeSpan.FromSeconds(7)).Subscribe(_ => { MainThread.BeginInvokeOnMainThread(FeedData); });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Paired with the removal in OnDisappearing, so the handler is attached once per
            // appearance.
            Template.CloseButtonEvent += Template_CloseButtonEvent;
        }

        private void FeedData()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var energySystemFunctions = Queries.GetEnergySystemFunctions(realm);
            var loads = energySystemFunctions.Where(sf => sf.Sstype == "SS_Energy_Load").ToList();
            // Only the first matching control feeds the chart; when there is none, HandleInitChart
            // receives null.
            var controls = energySystemFunctions.Where(sf => sf.Sstype == "SS_Energy_LoadControl1P" || sf.Sstype == "SS_Energy_LoadControl3P" || sf.Sstype == "SS_Energy_LoadControl1PProduction" || sf.Sstype == "SS_Energy_LoadControl3PProduction").ToList();

            // Each pass builds fresh views, so the old icons and their view models are disposed
            // first.
            ClearGrid();
            HandleInitCarousel(loads);
            HandleInitChart(controls.FirstOrDefault());
            realm.TryDispose();
        }

        private void ClearGrid()
        {
            try
            {
                foreach (var page in Template.CarouselPages)
                {
                    if (page is LimitazioneGrid limitazioneGrid)
                    {
                        foreach (var item in limitazioneGrid.InternalGrid.Children)
                        {
                            if (item is IconWidgetView icon)
                            {
                                icon.ViewModel?.TryDispose();
                                icon.TryDispose();
                            }
                        }

                        limitazioneGrid.InternalGrid.Children.Clear();
                    }
                }

                Template.CarouselPages.Clear();
            }
            catch (Exception e)
            {
                // A failure while clearing is only traced, and FeedData still goes on to rebuild.
                e.TraceException();
            }
        }

        private void HandleInitCarousel(IReadOnlyList<SystemFunctionData> sender)
        {
            // Starts with one empty grid, so the carousel has at least one page even when no load
            // qualifies.
            var col = new ObservableCollection<Xamarin.Forms.View> { new LimitazioneGrid() };
            var currentColCount = 0;
            var validLoadCount = 0;
            for (var i = 0; i < sender.Count; i++)
            {
                // Only loads with a SFE_State_Load state of Auto off are shown; skipped loads do
                // not advance validLoadCount.
                if (sender[i].States.Count(s => s.Sfetype == "SFE_State_Load" && s.Value == "Auto off") == 0) { continue; }

                var vm = IconWidgetConverter.FromISystemFunction(sender[i]);
                var icon = new IconWidgetView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ViewModel = vm
                };
                // The command captures this icon, so OnTap receives the view that was tapped.
                icon.TapCmd = new Command(_ => OnTap(icon));
                // Each grid holds six icons in one row, at column validLoadCount % 6. The seventh
                // valid load (validLoadCount 6) opens a second grid and lands at column 0; the
                // thirteenth opens a third.
                if (validLoadCount % 6 == 0 && validLoadCount > 0)
                {
                    currentColCount++;
                    col.Add(new LimitazioneGrid());
                    ((LimitazioneGrid)col[currentColCount]).InternalGrid.Children.Add(icon, validLoadCount % 6, 0);
                }
                else
                {
                    ((LimitazioneGrid)col[currentColCount]).InternalGrid.Children.Add(icon, validLoadCount % 6, 0);
                }

                validLoadCount += 1;
            }

            Template.CarouselPages = col;
        }

        private void HandleInitChart(SystemFunctionData? energy)
        {
            _chart.Values = new ObservableCollection<StackChartLine>();

            // Axis limits in chart units; these defaults stay unscaled when the threshold state is
            // missing or empty.
            var rsssottoB = -4M;
            var rsssopraB = 6M;

            var thresholdString = energy?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalThreshold")?.Value;

            if (thresholdString != null)
            {
                thresholdString = thresholdString.TrimStart('[');
                thresholdString = thresholdString.TrimEnd(']');
                if(thresholdString != "")
                { 
                // Expects "[first,second]" in invariant culture. The second value is read only
                // when present; a single number is used for both bounds.
                var thresholds = new List<decimal>(thresholdString.Split(',').Select(s => decimal.Parse(s, CultureInfo.InvariantCulture)));
                // The range uses only the second value, symmetric around zero; with a single value
                // the defaults are kept and scaled below.
                rsssopraB = thresholds.Count > 1 ? thresholds[1] : rsssopraB;
                rsssottoB = thresholds.Count > 1 ? -(thresholds[1]) : rsssottoB;

                // Divides by 1000 and adds 10%: a second value of 3000 gives 3 + 0.3 = 3.3 above
                // and -3.3 below, while the defaults 6 and -4 become 0.0066 and -0.0044.
                rsssopraB = (rsssopraB / 1000) + ((rsssopraB / 1000) * 1.0M) / 10.0M;
                rsssottoB = (rsssottoB / 1000) + ((rsssottoB / 1000) * 1.0M) / 10.0M;

                // Yellow bound at the first value and red bound at the last, so "[3000,4500]"
                // draws lines at 3 and 4.5.
                var bound = new Bound()
                {
                    Value = thresholds[0] / 1000,
                    ValueText = thresholds[0] / 1000,
                    BoundColor = SKColors.Yellow,
                    BoundTitle = AppResources.ConsumoThreshold1
                };

                var bound2 = new Bound()
                {
                    Value = thresholds[thresholds.Count - 1] / 1000,
                    ValueText = thresholds[thresholds.Count - 1] / 1000,
                    BoundColor = SKColors.Red
                };

                // When the first and last values match, only the red bound is drawn, with the
                // single-threshold title.
                var b_s = bound2.Value == bound.Value;
                bound2.BoundTitle = b_s ? AppResources.ConsumoThreshold : AppResources.ConsumoThreshold2;

                _chart.Bounds = !b_s
                    ? new List<Bound>
                    {
                        bound,
                        bound2
                    }
                    : new List<Bound>
                    {
                        bound2
                    };
                }
            }

            //stackline values
            var energyParsed = float.TryParse(energy?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerExchange")?.Value, NumberStyles.Any,
                CultureInfo.InvariantCulture, out var currentEnergy);

            // Consumption is the fallback; if both parses fail, TryParse leaves 0, which is drawn
            // as immissione.
            float.TryParse(energy?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var currentConsumo);


            // Exchange wins when it parses: "2500" becomes 2.5 after the division and shows as
            // prelievo in warm colours, while zero or negative values use green and immissione.
            var currentValue = energyParsed ? currentEnergy : currentConsumo;
            currentValue /= 1000.0f;

            _chart.Values = new ObservableCollection<StackChartLine>
            {
                new StackChartLine
                {
                    StartValue = decimal.Zero,
                    EndValue = (decimal)currentValue,
                    Colors = currentValue > 0
                        ? new[] {SKColor.Parse("#fba125"), SKColor.Parse("#fa5151")}
                        : new[] {SKColor.Parse("#00696B"), SKColor.Parse("#008D6B")},
                    Legend = currentValue > 0 ? "prelievo" : "immissione"
                }
            };

            // The upper limit grows to include the current value, so the bar stays inside the
            // axis.
            if (rsssopraB < (decimal)currentValue) rsssopraB = (decimal)currentValue;

            // Non-production control types have no negative side: the lower limit becomes 0 and
            // the titles on the shared chart change.
            if (energy?.Sstype == "SS_Energy_LoadControl1P" || energy?.Sstype == "SS_Energy_LoadControl3P")
            {
                rsssottoB = 0;
                _chart.Title = AppResources.PrelievoStackLineChartSubtitle;
                _chart.SecondTitle = "";
            }

            // A negative current value still pulls the lower limit down, even after it was set to
            // 0 above.
            if (rsssottoB > (decimal)currentValue) rsssottoB = (decimal)currentValue;

            // Adds a 10% margin on each side, so limits of -3.3 and 3.3 become -3.63 and 3.63.
            _chart.StartValue = rsssottoB + rsssottoB * 1.0M / 10.0M;
            _chart.EndValue = rsssopraB + rsssopraB * 1.0M / 10.0M;
            _chart.IntervalValue = StackLineChart.ResizeLineChart(_chart.StartValue, _chart.EndValue);

            // Assigned only when empty; later passes change the chart that is already on the
            // template.
            Template.ChartView ??= _chart;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Template.CloseButtonEvent -= Template_CloseButtonEvent;
        }

        private async void Template_CloseButtonEvent(object sender, EventArgs e)
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                // ConfigureAwait(true) keeps the rest of the teardown on the UI context, where the
                // page is removed.
                await Task.Delay(250).ConfigureAwait(true);
                _chart.Dispose();
                Template.ChartView = null;
                Navigation.RemovePage(this);
                // Dispose stops the refresh timer, so FeedData no longer runs for the removed
                // page.
                Dispose();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(250).ConfigureAwait(true);
                    _chart.Dispose();
                    Template.ChartView = null;
                    Navigation.RemovePage(this);
                    Dispose();
                });
            }

            // Returning true stops the default back navigation; the posted teardown removes the
            // page instead.
            return true;
        }

        private void OnTap(object sender)
        {
            if (!_loadExclusionAlreadyOpen)
            {
                _loadExclusionAlreadyOpen = true;
                // The LoadExclusion page is built from the model of the tapped icon's view model.
                var loadExclusion = new LoadExclusion(((IconWidgetView) sender).ViewModel.Model);
                loadExclusion.OnPageClosed += Page_OnPageClosed;
                Navigation.TryPushAsync(loadExclusion);
            }
        }

        private void Page_OnPageClosed(object sender, EventArgs e)
        {
            // Lets taps open a page again and detaches this handler from the closed page.
            _loadExclusionAlreadyOpen = false;
            ((LoadExclusion)sender).OnPageClosed -= Page_OnPageClosed;
        }

        public override void Dispose()
        {
            // Only the timer subscription is released here; the close paths dispose the chart.
            FeedDataSub.TryDispose();
        }
    }
}
