/*
 * Shows a portrait page with an energy exchange bar chart and a carousel of loads that are in the
 * "Auto off" state, both rebuilt from Realm data. The constructor builds the chart once, calls
 * FeedData right away and then every two seconds on the main thread. FeedData opens a realm,
 * splits the energy system functions into loads and load controls, and passes them to
 * HandleInitCarousel and HandleInitChart. Tapping a carousel item opens a LoadExclusion page, with
 * only one open at a time. Closing the page removes it from navigation and calls Dispose, which
 * stops the timer and unhooks the close event.
 */
using System.Collections.ObjectModel;
using Realms;
using Widgets.IconWidget.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helpers;
using ByMeLib.Resx;
using SkiaSharp;
using Widgets.IconWidget;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View.Portrait
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitPrelievoPage : ByMeContentPage
    {
        /// <summary>
        /// Set by the first close or back press so that later presses do not remove and dispose the
        /// page a second time.
        /// </summary>
        bool _isCloseButtonAlreadyClicked = false;
        /// <summary>
        /// Created once in the constructor; each refresh changes its values, bounds and range in
        /// place instead of building a new chart.
        /// </summary>
        readonly PortraitStackLineChart _chart;
        /// <summary>
        /// True while a LoadExclusion page opened from the carousel is showing; Page_OnPageClosed
        /// sets it back to false.
        /// </summary>
        bool _loadExclusionAlreadyOpen;
        /// <summary>
        /// Subscription to the two-second refresh timer; Dispose ends it.
        /// </summary>
        private IDisposable FeedDataSub { get; }

        public PortraitPrelievoPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            Template.TitlePageText = AppResources.PrelievoTitlePage;
            Template.SecondTitlePageText = AppResources.PortraitPrelievoSecondTitlePage;
            _chart = new PortraitStackLineChart()
            {
                ShowSummBar = false,
                Title = AppResources.PrelievoStackLineChartSubtitle,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Template.CloseButtonEvent += Template_CloseButtonEvent;
            FeedData();
            // The timer ticks off the UI thread, so each tick queues FeedData on the main thread
            // before it touches views.
            FeedDataSub = Observable.Interval(TimeSpan.FromSeconds(2)).Subscribe(_ => { MainThread.BeginInvokeOnMainThread(FeedData); });
        }

        private void FeedData()
        {
            // A new realm is taken on every refresh and disposed at the end, after the carousel
            // and chart have read what they need.
            var realm = ByMeRealmProvider.GetRealm();
            var visibleSystemFunctionDatas = realm.GetEnergySystemFunctions();
            var loads = visibleSystemFunctionDatas.Where(sf => sf.Sstype == "SS_Energy_Load").ToList();
            var loadcontrols = visibleSystemFunctionDatas.Where(sf => sf.Sstype == "SS_Energy_LoadControl1P" || sf.Sstype == "SS_Energy_LoadControl3P" || sf.Sstype == "SS_Energy_LoadControl1PProduction" || sf.Sstype == "SS_Energy_LoadControl3PProduction").ToList();

            HandleInitCarousel(loads);
            HandleInitChart(loadcontrols);
            realm.TryDispose();
        }

        /// <summary>
        /// Waits 250 ms before removing the page, then disposes it; the flag keeps repeated taps
        /// from running this twice.
        /// </summary>
        private async void Template_CloseButtonEvent(object sender, EventArgs e)
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                await Task.Delay(250).ConfigureAwait(true);
                Navigation.RemovePage(this);
                Dispose();
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so the page removes itself on the same
        /// delayed path as the close button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(250).ConfigureAwait(true);
                    Navigation.RemovePage(this);
                    Dispose();
                });
            }

            return true;
        }

        /// <summary>
        /// Only the first load control drives the chart; with none, item is null, no bounds are set
        /// and both power values fall back to 0.
        /// </summary>
        private void HandleInitChart(IEnumerable<SystemFunctionData> sender)
        {
            _chart.Values = new ObservableCollection<StackChartLine>();
            SystemFunctionData item = sender.ToList().FirstOrDefault();

            // Default axis range, used unscaled when there is no threshold state or it is an empty
            // list.
            decimal tempStartValue = -4;
            decimal tempEndValue = 6;

            string thresholdValue = item?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalThreshold")?.Value;

            if (thresholdValue != null)
            {
                // The threshold state holds a bracketed, comma-separated list of invariant-culture
                // numbers, such as "[3000,4500]".
                thresholdValue = thresholdValue.TrimStart('[');
                thresholdValue = thresholdValue.TrimEnd(']');

                if (thresholdValue != "")
                {
                    var boundValuesC = thresholdValue.Split(',').Select(s => decimal.Parse(s, CultureInfo.InvariantCulture)).ToList();
                    // With two or more values the axis runs from minus the second value to plus
                    // the second value, divided by 1000 and widened by 10%. For [3000,4500] that
                    // gives -4.95 to 4.95.
                    tempEndValue = boundValuesC.Count > 1 ? boundValuesC[1] : tempEndValue;
                    tempStartValue = boundValuesC.Count > 1 ? -boundValuesC[1] : tempStartValue;
                    tempEndValue = (tempEndValue / 1000) + ((tempEndValue / 1000) * (decimal) 0.1);
                    tempStartValue = (tempStartValue / 1000) + ((tempStartValue / 1000) * (decimal) 0.1);
                    var b1 = new Bound
                    {
                        Value = boundValuesC[0] / 1000,
                        ValueText = boundValuesC[0] / 1000,
                        BoundColor = SKColors.Yellow,
                        BoundTitle = AppResources.ConsumoThreshold1
                    };
                    // With a single value, b2 reuses index 0, so it equals b1.
                    var b2 = new Bound
                    {
                        Value = boundValuesC[Math.Min(1, boundValuesC.Count - 1)] / 1000,
                        ValueText = boundValuesC[Math.Min(1, boundValuesC.Count - 1)] / 1000,
                        BoundColor = SKColors.Red,

                    };

                    // Equal thresholds are drawn as one red bound with the single threshold title
                    // instead of two lines.
                    var areEqual = b2.Value == b1.Value;
                    b2.BoundTitle = areEqual ? AppResources.ConsumoThreshold : AppResources.ConsumoThreshold2;
                    _chart.Bounds = !areEqual ? new List<Bound> { b1, b2 } : new List<Bound> { b2 };
                    
                }
            }

            // The exchange value is used when it parses; otherwise the consumption value is used,
            // which stays 0 when it does not parse either.
            bool isParsable = float.TryParse(item?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerExchange")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float exchangeValue);
            float.TryParse(item?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out float consumptionValue);
            float valueToConvert = isParsable ? exchangeValue : consumptionValue;
            valueToConvert /= 1000;
            _chart.Values = new ObservableCollection<StackChartLine>
            {
                new StackChartLine{

                    // The bar always starts at 0. A positive value gets the warm colours and the
                    // "prelievo" legend; zero or negative gets the green ones and "immissione".
                    StartValue = 0,
                    EndValue = (decimal)valueToConvert,
                    Colors = valueToConvert > 0 ? new SKColor[]{( SKColor.Parse("#fba125"))  , ( SKColor.Parse("#fa5151")) } : new SKColor[]{(SKColor.Parse("#00696B")), (SKColor.Parse("#008D6B"))},
                    Legend = valueToConvert>0? "prelievo":"immissione"
                }
            };
            // Stretches the top of the axis so the bar is never cut off.
            if (tempEndValue < (decimal)valueToConvert)
            {
                tempEndValue = (decimal)valueToConvert;
            }

            // For the 1P and 3P load controls the axis starts at 0, but the next check can still
            // lower it to fit a negative value.
            if (item?.Sstype == "SS_Energy_LoadControl1P" || item?.Sstype == "SS_Energy_LoadControl3P")
            {
                tempStartValue = 0;
                _chart.Title = AppResources.PrelievoStackLineChartSubtitle;
                _chart.SecondTitle = "";
            }

            if (tempStartValue > (decimal)valueToConvert)
            {
                tempStartValue = (decimal)valueToConvert;
            }

           
            // Adds a further 10% margin to each end, so 4.95 becomes 5.445.
            _chart.StartValue = tempStartValue + tempStartValue * (decimal) 0.1;
            _chart.EndValue = tempEndValue + tempEndValue * (decimal) 0.1;
            // Once either end is at least 1 in size, both ends are rounded to whole numbers, and
            // odd ends are pushed one step away from zero. For example, 5.445 rounds to 5 and
            // becomes 6, and -5.445 becomes -6. Ranges that stay below 1 keep their decimals.
            if (Math.Truncate(_chart.StartValue) != 0 || Math.Truncate(_chart.EndValue) != 0)
            {
                _chart.StartValue = (decimal)Convert.ToInt32(_chart.StartValue);
                _chart.EndValue = (decimal)Convert.ToInt32(_chart.EndValue);
                int tStart = Convert.ToInt32(Math.Truncate(_chart.StartValue));
                int tEnd = Convert.ToInt32(Math.Truncate(_chart.EndValue));
                if (tStart % 2 != 0)
                {
                    _chart.StartValue = _chart.StartValue > 0 ? _chart.StartValue + 1 : _chart.StartValue - 1;
                }

                if (tEnd % 2 != 0)
                {
                    _chart.EndValue = _chart.EndValue > 0 ? _chart.EndValue + 1 : _chart.EndValue - 1;
                }
            }

            // The grid interval is worked out from the final start and end values.
            _chart.IntervalValue = StackLineChart.ResizeLineChart(_chart.StartValue, _chart.EndValue);

            // The chart view is attached only on the first refresh; later refreshes update the
            // same chart instance.
            if (Template.ChartView == null)
            {
                Template.ChartView = _chart;
            }
        }

        /// <summary>
        /// Fits the Realm change-notification signature. A null change set is the first
        /// notification and builds the carousel. After that, the carousel is cleared and rebuilt
        /// only when some items were modified, so insertions or deletions alone are ignored. Errors
        /// are skipped.
        /// </summary>
        private void LoadSubscriptionCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error == null)
            {
                if (changes == null)
                {
                    HandleInitCarousel(sender);
                    return;
                }

                var modif = changes.ModifiedIndices.Length != 0 ? true : false;
                if (modif)
                {
                    Template.CarouselPages.Clear();
                    HandleInitCarousel(sender);
                }
            }
        }

        /// <summary>
        /// Builds a fresh page list on every call and replaces the whole carousel, so a load that
        /// leaves "Auto off" drops out on the next refresh.
        /// </summary>
        private void HandleInitCarousel(IReadOnlyList<SystemFunctionData> sender)
        {
            ObservableCollection<Xamarin.Forms.View> pages = new ObservableCollection<Xamarin.Forms.View>();

            for (int i = 0; i < sender.Count; i++)
            {
                if (sender[i].States.Count(s => s.Sfetype == "SFE_State_Load" && s.Value == "Auto off") != 0)
                {
                    var loadModel = IconWidgetConverter.FromISystemFunction(sender[i]);
                    var new_loadview = new IconWidgetView
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ViewModel = loadModel,
                        TapCmd = new Command<object>(TapAction)
                    };
                    pages.Add(new_loadview);
                }
            }

            Template.GridColumn = 3;
            Template.CarouselPages = pages;
        }

        /// <summary>
        /// The command parameter is cast to IconWidgetView, and its model is handed to the
        /// LoadExclusion page.
        /// </summary>
        private void TapAction(object sender)
        {
            LoadExclusion page;
            if (!_loadExclusionAlreadyOpen)
            {
                _loadExclusionAlreadyOpen = true;
                page = new LoadExclusion(((IconWidgetView)sender).ViewModel.Model);
                page.OnPageClosed += Page_OnPageClosed;
                Navigation.TryPushAsync(page);
            }
        }

        /// <summary>
        /// Frees the guard so another load can be opened, and unhooks from the closed page.
        /// </summary>
        private void Page_OnPageClosed(object sender, EventArgs e)
        {
            _loadExclusionAlreadyOpen = false;
            ((LoadExclusion)sender).OnPageClosed -= Page_OnPageClosed;
        }

        /// <summary>
        /// Stops the two-second refresh. Without this, FeedData would keep running after the page
        /// has been removed.
        /// </summary>
        public override void Dispose()
        {
            if (Template != null)
            {
                Template.CloseButtonEvent -= Template_CloseButtonEvent;
            }

            FeedDataSub.TryDispose();
        }
    }
}
