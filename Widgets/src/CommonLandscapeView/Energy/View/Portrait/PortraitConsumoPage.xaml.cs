/*
 * Runs a portrait energy page that shows a stacked bar chart for the first load-control function
 * and a carousel with one line widget per electricity measure that reports consumption. The
 * constructor builds the chart, gives it to the template, asks the gateway to start timed dynamic
 * mode on the measure functions, fills the page once, and then subscribes a two-second timer that
 * refills it on the main thread. Each refill opens a realm, works out the chart's full scale
 * first, and then creates or updates carousel widgets against that scale. Closing through the
 * close button or the back button runs once: it clears the carousel, removes the page and disposes
 * the timer subscription.
 */
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Realms;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Widgets.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View.Portrait
{
    /// <summary>The Energy page for Mobile view</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitConsumoPage : ByMeContentPage
    {
        #region Properties

        ///<summary>The portrait stack line chart to be showed</summary>
        private PortraitStackLineChart ChartMobile { get; }

        ///<summary>The subscription to feed the widget data</summary>
        private IDisposable FeedDataSub { get; }

        ///<summary>Flag to ensure that the close button event is invoked only once</summary>
        private bool IsCloseButtonAlreadyClicked { get; set; }

        ///<summary>The portrait stack chart full scale value</summary>
        private decimal FullScaleValue { get; set; }
        #endregion
        public PortraitConsumoPage()
        {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // IntervalValue 10 is only a starting value, because SetChartMobileValues recomputes
            // it from StartValue and EndValue on every refresh; StartValue stays 0.
            ChartMobile = new PortraitStackLineChart
            {
                ShowSummBar = false,
                Title = AppResources.ConsumoStackLineChart,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IntervalValue = 10,
                StartValue = 0
            };
            // The chart must exist before SetupTemplate hands it to the template, and the direct
            // FeedData call fills the page at once instead of waiting for the first timer tick.
            this.SetupTemplate();
            this.SendTimedDynamicModeCmd();
            this.FeedData();

            // Observable.Interval ticks on a background scheduler, so each tick is marshalled to
            // the main thread before FeedData touches the views.
            FeedDataSub = Observable.Interval(TimeSpan.FromSeconds(2)).Subscribe(_ => MainThread.BeginInvokeOnMainThread(this.FeedData));
        }

        #region Methods

        ///<summary>Sends the Timed Dynamic Mode command to the device</summary>
        private void SendTimedDynamicModeCmd()
        {
            var realm = ByMeRealmProvider.GetRealm();
            List<SystemFunctionData> eleMeaSysFuns = Queries.GetElectricityMeasureSystemFunctions(realm).ToList();
            if (eleMeaSysFuns.Count > 0)
            {
                // The gateway uid of the first measure function is used for the commands of every
                // measure function.
                string gwUid = eleMeaSysFuns[0]?.GatewayUid;
                if (gwUid != null)
                {
                    // Select is lazy, and the ToDictionary below runs it at once, so the
                    // ToUnmanaged calls happen before the realm is disposed and before the
                    // background task starts. Each function adds at most its first
                    // TimedDynamicMode command, mapped to "Start". Functions without that command
                    // add nothing.
                    IEnumerable<SystemFunctionData> eleMeaSysFunsUnmanaged = eleMeaSysFuns.Select(x => x.ToUnmanaged() as SystemFunctionData);
                    Dictionary<ActionCommand, string> commands = eleMeaSysFunsUnmanaged
                        .Select(measure => measure.Commands.FirstOrDefault(y => "SFE_Cmd_TimedDynamicMode".Equals(y.Sfetype))).Where(command => command != null)
                        .ToDictionary(command => command, _ => "Start");
                    // The constructor does not wait for the send, and the page never observes its
                    // result.
                    Task.Run(() => ConnectionSetupService.Instance.SendCommands(commands, gwUid));
                }
            }

            // Reached on every path, including when no measure function exists.
            realm.TryDispose();
        }

        ///<summary>Set the template with the right message</summary>
        private void SetupTemplate()
        {
            Template.TitlePageText = AppResources.ConsumoTitlePage;
            Template.SecondTitlePageText = AppResources.ConsumoSecondTitlePage;
            Template.ChartView = ChartMobile;
            Template.CloseButtonEvent += this.Template_CloseButtonEvent;
        }

        ///<summary>Setup the template with the right data</summary>
        private void FeedData()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            IQueryable<SystemFunctionData> energySystemFunctions = Queries.GetEnergySystemFunctions(realm);
            // ToList materialises both filtered lists before the realm is disposed at the end of
            // this method.
            List<SystemFunctionData> eleLoadCtrlSysFuns = energySystemFunctions
                .Where(sf => sf.Sstype == "SS_Energy_LoadControl1P" || sf.Sstype == "SS_Energy_LoadControl3P" || sf.Sstype == "SS_Energy_LoadControl1PProduction" || sf.Sstype == "SS_Energy_LoadControl3PProduction").ToList();
            List<SystemFunctionData> eleMeaSysFuns = energySystemFunctions
                .Where(sf => sf.Sstype == "SS_Energy_Measure1P" || sf.Sstype == "SS_Energy_Measure3P").ToList();

            // This must come before CreateOrModifyCarousel, which reads FullScaleValue to set each
            // widget's scale.
            this.FullScaleValue = this.SetChartMobileValues(eleLoadCtrlSysFuns);
            this.CreateOrModifyCarousel(eleMeaSysFuns);
            realm.TryDispose();
        }

        ///<summary>Clears all the consumption carousel pages and resets the Grid</summary>
        private void ClearGrid()
        {
            if (Template.CarouselPages == null)
            {
                return;
            }

            // Only LineWidgetGrid entries have their inner children cleared; other views are only
            // dropped by the Clear below.
            foreach (Xamarin.Forms.View widget in Template.CarouselPages)
            {
                if (widget is LineWidgetGrid gridWidget)
                {
                    gridWidget.InternalGrid.Children.Clear();
                }
            }

            Template.CarouselPages.Clear();
        }

        ///<summary>Prepares the Grid of the widget consumptions</summary>
        ///<param name="sender">The list of the measures widget</param>
        private void CreateOrModifyCarousel(List<SystemFunctionData> sender)
        {
            // An existing non-empty collection is reused so widgets are updated in place. A null
            // or empty one is replaced by a new collection that is assigned at the end.
            ObservableCollection<Xamarin.Forms.View> grid = Template.CarouselPages?.Any() ?? false ? Template.CarouselPages : new ObservableCollection<Xamarin.Forms.View>();

            for (int i = 0; i < sender.Count; i++)
            {
                // A measure without this state is skipped: no widget is created, and an existing
                // widget for it keeps its old values.
                StateSFData activePowerConsumptionState = sender[i].States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption");
                decimal activePowerConsumption;
                if (activePowerConsumptionState != null)
                {
                    // The value is parsed invariantly, converted from W to kW and rounded to three
                    // places with decimal.Round's default to-even rule. For example, "1234.5"
                    // becomes 1.2345 and then 1.234.
                    activePowerConsumption = Convert.ToDecimal(activePowerConsumptionState.Value, CultureInfo.InvariantCulture) / 1000;
                    activePowerConsumption = decimal.Round(activePowerConsumption, 3);

                    // Every carousel entry is cast to LineWidget, so the collection must hold only
                    // LineWidget views. Matching on Idsf keeps one widget per function across
                    // refreshes.
                    Xamarin.Forms.View oldWidget = grid.FirstOrDefault(widget => ((LineWidget)widget).WidgetId == sender[i].Idsf);
                    if (oldWidget == null)
                    {
                        oldWidget = new LineWidget
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Category = LineWidgetCategory.Consumo,
                            Value = Convert.ToDouble(activePowerConsumption),
                            ValueText = activePowerConsumption.DecimalToString(),
                            FullScale = Convert.ToDouble(this.FullScaleValue),
                            WidgetTitle = sender[i].TryGetLocalizedName(),
                            WidgetId = sender[i].Idsf,
                            Indice = i
                        };
                        grid.Add(oldWidget);
                    }
                    else if (oldWidget is LineWidget newWidget)
                    {
                        newWidget.Value = Convert.ToDouble(activePowerConsumption);
                        newWidget.ValueText = activePowerConsumption.DecimalToString();
                        // When the full scale has not changed, Value is replaced by Value * 10 /
                        // FullScale. For example, 2.5 with scale 5 becomes 5.
                        if (Math.Abs(newWidget.FullScale - Convert.ToDouble(this.FullScaleValue)) < double.Epsilon)
                        {
                            newWidget.Value = newWidget.Value * 10 / newWidget.FullScale;
                        }

                        newWidget.FullScale = Convert.ToDouble(this.FullScaleValue);
                        newWidget.WidgetTitle = sender[i].TryGetLocalizedName();
                        newWidget.Indice = i;
                    }
                }
            }

            // When an existing collection was reused, it has already been changed in place, so it
            // is not reassigned.
            if (!(Template.CarouselPages?.Any() ?? false))
            {
                Template.CarouselPages = grid;
            }
        }

        ///<summary>Sets the stack chart values</summary>
        ///<param name="sender">The items to be showed in the stack chart</param>
        private decimal SetChartMobileValues(IEnumerable<SystemFunctionData> sender)
        {
            // Both bars are rebuilt from scratch on every call.
            ChartMobile.Values = new ObservableCollection<StackChartLine>();
            // Only the first load-control function is read. When the list is empty this is null,
            // and all three readings below stay 0.
            SystemFunctionData eleLoadCtrlSysFun = sender.FirstOrDefault();
            // TryParse leaves 0 when a state is missing or cannot be parsed.
            float.TryParse(eleLoadCtrlSysFun?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerExchange")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float activePowerExchanged);
            float.TryParse(eleLoadCtrlSysFun?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerProduct")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float activePowerProduced);
            float.TryParse(eleLoadCtrlSysFun?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float activePowerConsumed);

            float producedInKW = 0;
            float consumedInKW = 0;
            // When only consumption is positive, it is placed in producedInKW, so it is drawn as
            // the upper bar.
            if(!(activePowerExchanged > 0) && !(activePowerProduced > 0) && (activePowerConsumed > 0))
            {
                producedInKW = activePowerConsumed;
                consumedInKW = 0;
            }
            if (activePowerExchanged > 0)
            {
                // Inside this branch activePowerExchanged is positive, so the ternary always picks
                // it.
                producedInKW = activePowerExchanged >= 0 ? activePowerExchanged : 0;
            }
            if (activePowerProduced > 0)
            {
                // With a non-negative exchange this takes the production reading, otherwise the
                // consumption reading. For example, exchange -500, production 2000 and consumption
                // 1500 give consumedInKW 1500.
                consumedInKW = activePowerExchanged >= 0 ? activePowerProduced : activePowerConsumed;
            }
            consumedInKW /= 1000;
            producedInKW /= 1000;
            // For example, 0.8 kW and 1.5 kW give ceiling(2.3) = 3.
            ChartMobile.EndValue = (decimal)Math.Ceiling(consumedInKW + producedInKW);

            // A zero bar is left out, and the second bar is stacked from the end of the first.
            if (consumedInKW != 0)
            {
                ChartMobile.Values.Add(new StackChartLine
                {
                    StartValue = 0,
                    EndValue = (decimal)consumedInKW,
                    Colors = new[]
                    {
                        SKColor.Parse("#12824f"),
                        SKColor.Parse("#4fbc64")
                    },
                    Legend = AppResources.ConsumoLegendProdotta
                });
            }

            if (producedInKW != 0)
            {
                ChartMobile.Values.Add(new StackChartLine
                {
                    StartValue = (decimal)consumedInKW,
                    EndValue = (decimal)(consumedInKW + producedInKW),
                    Colors = new[]
                    {
                        SKColor.Parse("#fba125"),
                        SKColor.Parse("#fa5151")
                    },
                    Legend = AppResources.ConsumoLegendPrelevata
                });
            }

            // For example, "[3000,4500]" parses to {3000, 4500} and "[]" gives an empty array; a
            // missing state gives null, and in both of these cases no bounds are set.
            decimal[] thresholds = eleLoadCtrlSysFun?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalThreshold")?.Value
                .TrimStart('[')
                .TrimEnd(']')
                .Split(',')
                .Where(s => s != "")
                .Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture))
                .ToArray();

            if (thresholds != null && thresholds.Any())
            {
                // The thresholds are converted to kW and offset by consumedInKW. For example, 3000
                // with 0.8 kW gives 3.8.
                decimal threshold1 = thresholds[0] / 1000 + (decimal)consumedInKW;
                // With a single threshold, both bounds use thresholds[0].
                decimal threshold2 = thresholds[Math.Min(1, thresholds.Length - 1)] / 1000 + (decimal)consumedInKW;

                Bound bound1 = new Bound()
                {
                    Value = threshold1,
                    ValueText = threshold1,
                    BoundColor = SKColors.Yellow,
                    BoundTitle = AppResources.ConsumoThreshold1,
                };

                Bound bound2 = new Bound
                {
                    Value = threshold2,
                    ValueText = threshold2,
                    BoundColor = SKColors.Red
                };

                // When the values are equal, only the red bound is shown, with the generic
                // threshold title.
                var boundsAreTheSame = bound2.Value == bound1.Value;
                bound2.BoundTitle = boundsAreTheSame ? AppResources.ConsumoThreshold : AppResources.ConsumoThreshold2;
                ChartMobile.Bounds = boundsAreTheSame ? new List<Bound>
                {
                    bound2
                } : new List<Bound>
                {
                    bound1, bound2
                };
                
                decimal thresholdsMax = threshold2;
                decimal sendColumn = (decimal)consumedInKW + (decimal)producedInKW;
                thresholdsMax = thresholdsMax + thresholdsMax * 0.1M;
                sendColumn = sendColumn + sendColumn * 0.1M;
                // Both the second threshold and the bar total get 10% headroom. For example, 5.3
                // gives 5.83 and 2.3 gives 2.53, so EndValue is ceiling(5.83) = 6.
                ChartMobile.EndValue = Math.Ceiling(thresholdsMax > sendColumn ? thresholdsMax : sendColumn);
            }

            ChartMobile.IntervalValue = PortraitStackLineChart.ResizeLineChart(ChartMobile.StartValue, ChartMobile.EndValue);
            // FeedData stores this as FullScaleValue for the carousel widgets.
            return ChartMobile.EndValue;
        }

        ///<summary>The function invoked when the close button is clicked</summary>
        private void Template_CloseButtonEvent(object sender, EventArgs e) => this.ClosePage();

        ///<summary>The function invoked when the back android button is pressed</summary>
        protected override bool OnBackButtonPressed()
        {
            this.ClosePage();
            // Returning true marks the back press as handled, so Xamarin.Forms does not navigate
            // back again after ClosePage has removed the page itself.
            return true;
        }

        ///<summary>Method to close the page</summary>
        private void ClosePage()
        {
            if (!IsCloseButtonAlreadyClicked)
            {
                IsCloseButtonAlreadyClicked = true;

                // The carousel is cleared before the page leaves the stack, and the timer and
                // handler are released right after.
                this.ClearGrid();
                Navigation.RemovePage(this);
                this.Dispose();
            }
        }

        ///<summary>Dispose of the page</summary>
        public override void Dispose()
        {
            if (Template != null)
            {
                // Detaches the close handler that SetupTemplate attached.
                Template.CloseButtonEvent -= this.Template_CloseButtonEvent;
            }

            // Stops the two-second timer, so FeedData is no longer scheduled.
            FeedDataSub.TryDispose();
        }
        #endregion
    }
}
