/*
 * Shows live energy figures on a landscape page: a stacked bar chart of produced and drawn power
 * with optional thresholds, plus a carousel of per-meter consumption widgets. The constructor asks
 * the gateway to start timed dynamic mode on the electricity meters, draws once, then redraws
 * every two seconds on the main thread. Each redraw reads energy system functions from a fresh
 * Realm and rebuilds the chart. The chart's end value also serves as the widgets' full scale, and
 * the carousel pages are replaced. Closing by button or back key tears the page down once, guarded
 * by a shared flag, and disposal stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SkiaSharp;
using Widgets.CommonLandscapeView.Energy.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Resx;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Comm.Log;
using System.Globalization;
using ByMeLib.ExtensionsAndUtils;
using Widgets.Common;
using Comm.Backend;
using ByMeLib.Connections;
using Realms;

namespace Widgets.CommonLandscapeView.Energy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsumoPage : ByMeContentPage
    {
        /// <summary>
        /// Single chart instance reused across refreshes; SetChartValues replaces its values,
        /// bounds and scale each time, and the close paths dispose it.
        /// </summary>
        readonly StackLineChart Chart;

        IDisposable FeedDataSub { get; }
        bool IsCloseButtonAlreadyClicked { get; set; }

        /// <summary>
        /// End value from the last SetChartValues call, passed to every widget so all bars share
        /// one scale.
        /// </summary>
        decimal FullScaleValue { get; set; }

        public ConsumoPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            Template.TitlePageText = AppResources.ConsumoTitlePage;
            Template.SecondTitlePageText = AppResources.ConsumoSecondTitlePage;

            Chart = new StackLineChart()
            {
                ShowSummBar = false,
                Title = AppResources.ConsumoStackLineChart,
                IntervalValue = 10,
                StartValue = 0.0M,
            };

            // The command goes out on a background task that is not awaited, so the first draw
            // does not wait for it.
            SendTimedDynamicModeCmd();

            FeedData();

            // Timer ticks arrive off the UI thread, so each tick marshals FeedData onto the main
            // thread; the subscription lives until Dispose.
            FeedDataSub = Observable.Interval(TimeSpan.FromSeconds(2))
                                    .Subscribe(_ => MainThread.BeginInvokeOnMainThread(FeedData));
        }

        private void SendTimedDynamicModeCmd()
        {
            using Realm realm = ByMeLib.Database.ByMeRealmProvider.GetRealm();
            // Materialized so the count and first item are read while the Realm from the using
            // declaration is still open.
            List<SystemFunctionData> SFList = Queries.GetElectricityMeasureSystemFunctions(realm).ToList();

            if (SFList.Count > 0)
            {
                // The gateway uid of the first function is used for every command in the batch;
                // nothing is sent when it is null.
                if (SFList[0]?.GatewayUid is string gwUid)
                {
                    var SFUnmanaged = SFList.Select(x => x.ToUnmanaged() as SystemFunctionData);

                    // For each function, picks its first command of the timed dynamic mode type
                    // and maps it to the "Start" argument; functions without such a command are
                    // dropped.
                    var commands = SFUnmanaged.Select(measure => measure.Commands.FirstOrDefault(y => "SFE_Cmd_TimedDynamicMode".Equals(y.Sfetype)))
                                              .Where(command => command != null)
                                              .ToDictionary(command => command, _ => "Start");

                    _ = Task.Run(() => ConnectionSetupService.Instance.SendCommands(commands, gwUid));
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removal in OnDisappearing so repeated appearances do not stack
            // handlers.
            Template.CloseButtonEvent += Template_CloseButtonEvent;
        }

        void FeedData()
        {
            using Realm realm = ByMeRealmProvider.GetRealm();
            var SFList = Queries.GetEnergySystemFunctions(realm);

            // Deferred query; it is enumerated inside SetChartValues, before the Realm is disposed
            // at the end of this method.
            var role = SFList.Where(sf => sf.Sstype == "SS_Energy_LoadControl1P" ||
                                          sf.Sstype == "SS_Energy_LoadControl3P" ||
                                          sf.Sstype == "SS_Energy_LoadControl1PProduction" ||
                                          sf.Sstype == "SS_Energy_LoadControl3PProduction");
            var measures = SFList.Where(sf => sf.Sstype == "SS_Energy_Measure1P" ||
                                              sf.Sstype == "SS_Energy_Measure3P").ToList();

            // The chart is computed first because its end value becomes the full scale handed to
            // each carousel widget.
            FullScaleValue = SetChartValues(role);
            ClearGrid();
            CreateCarousel(measures, FullScaleValue);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Template.CloseButtonEvent -= Template_CloseButtonEvent;
        }

        async void Template_CloseButtonEvent(object sender, EventArgs e)
        {
            if (!IsCloseButtonAlreadyClicked)
            {
                IsCloseButtonAlreadyClicked = true;

                // Teardown waits 250 ms on the UI context, then disposes the chart, detaches it
                // from the template, removes this page and stops the refresh timer.
                await Task.Delay(250)
                          .ConfigureAwait(true);

                Chart.Dispose();
                Template.ChartView = null;
                Navigation.RemovePage(this);
                Dispose();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Same guarded teardown as the close button, so pressing both only tears the page down
            // once.
            if (!IsCloseButtonAlreadyClicked)
            {
                IsCloseButtonAlreadyClicked = true;

                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(250)
                              .ConfigureAwait(true);

                    Chart.Dispose();
                    Template.ChartView = null;
                    Navigation.RemovePage(this);
                    Dispose();
                });
            }

            // Returning true tells the platform the back press was handled, so the page is removed
            // only by the code above.
            return true;
        }

        void CreateCarousel(List<SystemFunctionData> sender, decimal fullScale)
        {
            // Starts with one empty page; each widget is placed into page k at column i % 6.
            var pages = new ObservableCollection<Xamarin.Forms.View>
            {
                new LineWidgetGrid()
            };
            int k = 0;

            for (int i = 0; i < sender.Count; i++)
            {
                // Meters without a global consumption state get no widget.
                var state = sender[i].States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption");

                if (state is not null)
                {
                    decimal consumption;

                    try
                    {
                        // The raw value is divided by 1000 and rounded to three places, e.g.
                        // "2345" becomes 2.345; a value that fails to convert is logged and the
                        // meter is skipped.
                        consumption = Convert.ToDecimal(state.Value, CultureInfo.InvariantCulture) / 1000;
                        consumption = decimal.Round(consumption, 3);
                    }
                    catch (Exception ex)
                    {
                        LogBroker.Instance.TraceError(ex.Message, true);
                        continue;
                    }

                    var line = new LineWidget
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Category = LineWidgetCategory.Consumo,
                        Value = Convert.ToDouble(consumption),// must be double value for Syncfusion
                        ValueText = consumption.DecimalToString(),
                        FullScale = Convert.ToDouble(fullScale),// must be double value for Syncfusion
                        WidgetTitle = sender[i].TryGetLocalizedName()
                    };
                    // A new page starts at each nonzero multiple of six of the meter index, e.g.
                    // indexes 0 to 5 fill page 0 and index 6 opens page 1 at column 0.
                    if (i % 6 == 0 && i > 0)
                    {
                        k += 1;
                        pages.Add(new LineWidgetGrid());
                        ((LineWidgetGrid)pages[k]).InternalGrid.Children.Add(line, i % 6, 0);
                    }
                    else
                        ((LineWidgetGrid)pages[k]).InternalGrid.Children.Add(line, i % 6, 0);
                }
            }

            // Assigning the new collection replaces the pages cleared by ClearGrid.
            Template.CarouselPages = pages;

            Template.ChartView = Chart;
        }

        decimal SetChartValues(IEnumerable<SystemFunctionData> sender)
        {
            // Only the first load-control function is read; if there is none, all three parses
            // fail and both values stay zero.
            Chart.Values = new ObservableCollection<StackChartLine>();
            var role = sender.FirstOrDefault();
            bool provPars = float.TryParse(role?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerExchange")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float provVal);
            bool prodPars = float.TryParse(role?.States     .FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerProduct")  ?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float prodVal);
            bool consPars = float.TryParse(role?.States     .FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption")      ?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float consVal);

            var greenVal = 0f;
            var redVal = 0f;

            //is consumption
            if (!provPars && !prodPars && consPars)
            {
                greenVal = consVal;
                redVal = 0;
            }
            //if is production and has consumption
            if (provPars) greenVal = provVal >= 0 ? provVal : 0;
            //if is production
            if (prodPars) redVal = provVal >= 0 ? prodVal : consVal;

            // Example: exchange 1500, production 2000 and consumption 800 give green 1500 and red
            // 2000, which become 1.5 and 2.0 here; a negative exchange instead sets green to 0 and
            // red to the consumption.
            redVal /= 1000;
            greenVal /= 1000;

            // End value when no thresholds apply: with the example, Math.Ceiling(3.5) gives 4.
            Chart.EndValue = (decimal)Math.Ceiling(redVal + greenVal);

            // Red segment runs from 0 to redVal and green is stacked from redVal to redVal +
            // greenVal; a zero value draws no segment.
            if (redVal != 0)
                Chart.Values.Add(new StackChartLine() { StartValue = 0, EndValue = (decimal)redVal, Colors = new SKColor[] { SKColor.Parse("#12824f"), SKColor.Parse("#4fbc64") }, Legend = AppResources.ConsumoLegendProdotta });
            if (greenVal != 0)
                Chart.Values.Add(new StackChartLine() { StartValue = (decimal)redVal, EndValue = (decimal)(redVal + greenVal), Colors = new SKColor[] { SKColor.Parse("#fba125"), SKColor.Parse("#fa5151") }, Legend = AppResources.ConsumoLegendPrelevata });

            // The threshold state is parsed as a bracketed comma list, e.g. "[3000,4500]" gives
            // 3000 and 4500; empty entries are dropped, and a non-numeric entry makes
            // Convert.ToDecimal throw.
            decimal[] bounds = role?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalThreshold")?.Value.TrimStart('[').TrimEnd(']').Split(',').Where(s => s != "").Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture)).ToArray();

            if (bounds is not null && bounds.Any())
            {
                // A list with a single value uses it for both thresholds. Both thresholds are
                // shifted up by the produced share so they line up against the drawn segment
                // stacked above it.
                var upperBound = bounds.Length > 1 ? bounds[1] : bounds[0];
                // With the example, 3000 and 4500 over a red share of 2.0 become 5 and 6.5.
                var boundValue1 = (bounds[0] / 1000) + (decimal)redVal;
                var boundValue2 = (upperBound / 1000) + (decimal)redVal;

                var bound1 = new Bound()
                {
                    Value = boundValue1,
                    ValueText = boundValue1,
                    BoundColor = SKColors.Yellow,
                    BoundTitle = AppResources.ConsumoThreshold1
                };
                var bound2 = new Bound()
                {
                    Value = boundValue2,
                    ValueText = boundValue2,
                    BoundColor = SKColors.Red
                };
                // Equal values collapse into one bound with the generic threshold title; otherwise
                // both bounds are drawn.
                bound2.BoundTitle = bound2.Value == bound1.Value ? AppResources.ConsumoThreshold : AppResources.ConsumoThreshold2;

                Chart.Bounds = bound2.Value != bound1.Value ? new List<Bound>() { bound1, bound2 } : new List<Bound>() { bound2 };

                var endValue1 = upperBound / 1000 + (decimal)redVal;
                var endValue2 = (decimal)redVal + (decimal)greenVal;

                //add 10% top padding

                endValue1 += endValue1 * 0.1M;
                endValue2 += endValue2 * 0.1M;

                // The end covers the higher of the upper threshold and the stacked total, each
                // with 10% added: 6.5 gives 7.15 and 3.5 gives 3.85, so the end is 8.
                Chart.EndValue = Math.Ceiling((decimal)(endValue1 > endValue2 ? endValue1 : endValue2));
            }

            // Tick interval is recomputed from the final range.
            Chart.IntervalValue = StackLineChart.ResizeLineChart(Chart.StartValue, Chart.EndValue);

            // The returned end value becomes the full scale for the carousel widgets.
            return Chart.EndValue;
        }

        void ClearGrid()
        {
            // Null on the first FeedData call, before any pages exist.
            if (Template.CarouselPages == null)
                return;

            // Widgets are detached from their grids before the collection itself is cleared.
            foreach (var child in Template.CarouselPages)
                if (child is LineWidgetGrid grid)
                    grid.InternalGrid.Children.Clear();

            Template.CarouselPages.Clear();
        }

        public override void Dispose()
        {
            // Stops the two-second refresh; the chart itself is disposed by the close paths.
            FeedDataSub         .TryDispose();
        }
    }
}
