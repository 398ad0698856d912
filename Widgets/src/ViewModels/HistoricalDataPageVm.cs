/*
 * View model for a historical energy chart page covering electricity, water, gas or thermostat
 * telemetry. The constructor opens a Realm, subscribes to the category's system-function query and
 * builds coloured, selectable series widgets. It then reads each series' per-period telemetry
 * JSON, splits it into windows and publishes one chart line per selected series in ItemsSource,
 * along with a date title. A fresh load caches every series' grouped windows, so moving left or
 * right through windows replays that cache instead of querying again. Realm change notifications
 * refresh the widget texts and rebuild the chart from storage.
 */
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Factories;
using ByMeLib.Models.Telemetry;
using ByMeLib.Resx;
using Comm;
using Comm.Common;
using Comm.Log;
using Comm.Model;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Widgets.IconWidget.ViewModels;
using Widgets.CommonLandscapeView.Energy.View;
using Widgets.LineChartWidget;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Widgets.ViewModels
{
    /// <summary>
    /// Holds an open Realm and a notification subscription for its whole life; Dispose releases
    /// both.
    /// </summary>
    public class HistoricalDataPageVm : PageWithGridViewModel, IDisposable
    {
        private Rectangle _rightPanelLayoutBounds;

        /// <summary>
        /// Index into each series' groups after they are sorted by key descending, so 0 is the
        /// group with the highest key. ChangeSelectedWindow keeps it within 0 to _numberOfGroups -
        /// 1.
        /// </summary>
        private int _selectedWindow;
        /// <summary>
        /// Group count of the first series cached by the latest fresh refresh; it is the only upper
        /// bound used for window navigation.
        /// </summary>
        private int _numberOfGroups;
        /// <summary>
        /// Grouped windows of each series from the last fresh refresh, in the order the series
        /// passed the filter. GetCachedDataToPopulateSeries replays it without reading Realm or
        /// parsing JSON.
        /// </summary>
        private List<IEnumerable<IGrouping<int, ChartDataModel>>> _groupedDataPerPeriodAndPhase;

        private DateTimeAxisFrequency _dateTimeAxisFrequency;
        /// <summary>
        /// Each entry is one chart line: its points plus the line colour and highlighted-point
        /// colour taken from the matching widget's IconColor.
        /// </summary>
        private ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> _itemsSource;
        private ObservableCollection<IconWidgetColored> _selectableIconWidgetsColored;
        private string _unitMeasureSelected;
        private string _unitMeasureSelectedLabel;

        private const char DateDivider = '-';

        /// <summary>
        /// Divisor for raw telemetry values and the thermostat residual: 1000 for Electricity, 60
        /// for Thermostat and 1 for every other category.
        /// </summary>
        public readonly int UnitConversion;
        /// <summary>
        /// Token returned by SubscribeForNotifications; while it lives, every Realm change to the
        /// query reaches TelemetryCallback.
        /// </summary>
        private IDisposable _telemetrySubscription;
        private readonly int? _idSf;
        private readonly string _gatewayUid;
        /// <summary>
        /// Kept open because the notification subscription is made on a query from this instance;
        /// every other method opens and disposes its own short-lived Realm.
        /// </summary>
        private readonly Realm _realm;

        public DateTimeAxisFrequency DateTimeAxisFrequency
        {
            get => _dateTimeAxisFrequency;
            set => SetProperty(ref _dateTimeAxisFrequency, value);
        }

        public ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> ItemsSource
        {
            get => _itemsSource;
            set => SetProperty(ref _itemsSource, value);
        }

        public ObservableCollection<IconWidgetColored> SelectableIconWidgetsColored
        {
            get => _selectableIconWidgetsColored;
            set => SetProperty(ref _selectableIconWidgetsColored, value);
        }

        public Rectangle RightPanelLayoutBounds
        {
            get => _rightPanelLayoutBounds;
            set => SetProperty(ref _rightPanelLayoutBounds, value);
        }

        /// <summary>
        /// These three selections are plain auto-properties with no change notification; they take
        /// effect only when UpdateLineChart next runs.
        /// </summary>
        public TelemetryConstants.Phase SelectedPhase { get; set; }
        public TelemetryConstants.Period SelectedPeriod { get; set; }
        /// <summary>
        /// Entries are the same (series type, telemetry id) pairs used as widget Uids; System.Tuple
        /// compares by value, so Remove matches an equal pair, not only the same instance.
        /// </summary>
        public List<Tuple<TelemetryConstants.SeriesType, int>> SelectedSeriesType { get; set; }

        public int SelectedWindow
        {
            get => _selectedWindow;
            set => SetProperty(ref _selectedWindow, value);
        }

        private string UnitMeasureSelected
        {
            get => _unitMeasureSelected;
            set
            {
                // The label is refreshed before the value is stored, so assigning the current unit
                // again still rewrites UnitMeasureSelectedLabel.
                SetUnitMeasure(value);
                SetProperty(ref _unitMeasureSelected, value);
            }
        }

        public string UnitMeasureSelectedLabel
        {
            get => _unitMeasureSelectedLabel;
            set => SetProperty(ref _unitMeasureSelectedLabel, value);
        }
        public EnergyCategory EnergyDataCategory { get; }

        private bool _setPanelButtonVisible;
        public bool SetPanelButtonVisible
        {
            get => _setPanelButtonVisible;
            set => SetProperty(ref _setPanelButtonVisible, value);
        }

        /// <summary>
        /// The call order is required. DefaultUnitMeasure runs before InitializeSeries because
        /// widgets are preselected by comparing their unit with UnitMeasureSelected. UnitConversion
        /// is set before InitializeSeries and UpdateLineChart, which divide by it.
        /// InitializePhaseAndPeriodSelection reads the widgets InitializeSeries built. UpdateTitle
        /// reads the ItemsSource that UpdateLineChart produced.
        /// </summary>
        public HistoricalDataPageVm(EnergyCategory category, string gatewayUid = null, int? idSf = null) : base(false)
        {
            LogBroker.Instance.TraceDebug("ENERGYSTAT: PRE HistoricalDataPage ViewModel ctor...");
            _idSf = idSf;
            _gatewayUid = gatewayUid;
            EnergyDataCategory = category;
            _realm = ByMeRealmProvider.GetRealm();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor GetTelemetryData...");
            GetTelemetryData();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor DefaultUnitMeasure...");
            DefaultUnitMeasure(category);

            // Example: an electricity reading is divided by 1000 and a thermostat reading by 60,
            // while water and gas keep their raw values.
            UnitConversion = (EnergyDataCategory switch { EnergyCategory.Electricity => 1000, EnergyCategory.Thermostat => 60, _ => 1 });
            // Outside MTS devices, the top bar's left button becomes a close button bound to
            // CloseCommand.
            if (!UIMeasure.DeviceType.IsMts())
            {
                TopBarVisibilityMask = "11000";
                TopBarSVGLeftImage = "SS_home_close";
                LeftButtonTopBarTapped = CloseCommand;
            }
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor InitializeSeries...");
            InitializeSeries();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor InitializePhaseAndPeriodSelection...");
            InitializePhaseAndPeriodSelection();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor InitializeRightPanel...");
            InitializeRightPanel();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor UpdateLineChart...");
            UpdateLineChart();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel ctor UpdateTitle...");
            UpdateTitle();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: POST HistoricalDataPage ViewModel ctor");
        }

        /// <summary>
        /// Stores the new token in _telemetrySubscription; the constructor calls this once, and
        /// Dispose later releases the token.
        /// </summary>
        public void GetTelemetryData()
        {
            var queryResult = GetQueryByEnergyCategory(_realm, EnergyDataCategory, _gatewayUid, _idSf);

            _telemetrySubscription = queryResult.SubscribeForNotifications(TelemetryCallback);
        }

        /// <summary>
        /// Static and independent of any instance: it opens its own Realm and disposes it before
        /// returning. The thermostat gateway must match on both model and Duid. Other categories
        /// take the first Domotica gateway, whatever gatewayUid says. For the thermostat query, a
        /// null idSf becomes 0.
        /// </summary>
        public static void PreloadTelemetryData(EnergyCategory energyCategory, int? idSf = null, string gatewayUid = null)
        {
            LogBroker.Instance.TraceDebug("ENERGYSTAT: PRE HistoricalData PreloadTelemetryData...");

            //Selezioniamo il gateway corretto
            var ipcClient = energyCategory == EnergyCategory.Thermostat
                ? ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.IsThermostat(g.Model) && g.Duid == gatewayUid)
                : ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Domotica);

            var realm = ByMeRealmProvider.GetRealm();
            var queryResult = GetQueryByEnergyCategory(realm, energyCategory, gatewayUid, idSf);

            //Eseguo la query per preloadare i dati, non mi serve il risultato. Ma questa query permette di interpellare il gateway per le ultime versioni degli SF energetici (elettricità, acqua, gas, termostato).
            //Prelevo tutti gli id delle query trovate e per ciascuno di essi chiedo al gateway l'aggiornamento
            if (ipcClient != null)
            {
                // Only the Idsf of each matching system function is sent; if no gateway matches,
                // no request is made.
                var energySfList = queryResult.AsEnumerable().Select(sf => sf.Idsf);
                ipcClient.GetStatus(energySfList);
            }

            realm.TryDispose();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: POST HistoricalData PreloadTelemetryData");
        }

        private void TelemetryCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Ignores errors and also Realm's initial notification, whose ChangeSet is null. The
            // widgets and chart built by the constructor are therefore not rebuilt right away.
            if (error is not null || changes is null) return;

            LogBroker.Instance.TraceDebug("ENERGYSTAT: PRE HistoricalData Telemetry Callback...");
            // Widget texts are refreshed first, then the chart is rebuilt from Realm for the
            // current selection and SelectedWindow; this refreshes the cache too. The title is not
            // recomputed here.
            UpdateAllIconWidgetColored(SelectableIconWidgetsColored);
            UpdateLineChart();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: POST HistoricalData Telemetry Callback");
        }

        private void InitializePhaseAndPeriodSelection()
        {
            SelectedPhase = TelemetryConstants.Phase.Tni;
            SelectedPeriod = TelemetryConstants.Period.Day;
            // The selection starts as the widgets GetAllIconWidgetColored left selected, which is
            // at most three, all sharing UnitMeasureSelected.
            SelectedSeriesType = SelectableIconWidgetsColored.Where(iw => iw.IsSelected).Select(iw => iw.Uid).ToList();
        }

        public void UpdateLineChart(bool useCachedData = false)
        {
            // With useCachedData false, Realm is read again and the window cache is rebuilt. With
            // true, the last cache is replayed for SelectedWindow and existing colours are kept.
            ItemsSource = GetDataByPhaseAndPeriod(SelectedPhase, SelectedPeriod, SelectedSeriesType, SelectedWindow, useCachedData);
            DateTimeAxisFrequency = SelectedPeriod.ToDateTimeAxisFrequency();
        }

        public void UpdateTitle()
        {
            // Uses the first point of the first series, or today when ItemsSource is null or empty
            // or its first series has no points.
            var (day, month, year) = ItemsSource?.FirstOrDefault().ChartDataModels?.FirstOrDefault()?.Date.GetDayMonthYearTuple() ?? DateTime.Today.GetDayMonthYearTuple();

            // GGMMAA is the fallback when no device info row exists; otherwise the stored
            // DateFormat decides the order.
            var dateFormat = DateFormat.GGMMAA;

            var realm = ByMeRealmProvider.GetRealm();
            var deviceInfo = Queries.GetDeviceInfo(realm).FirstOrDefault();
            if (deviceInfo != null)
            {
                dateFormat = (DateFormat)deviceInfo.DateFormat;
            }

            // GGMMAA puts the day first ("day month year"); any other format puts the month first.
            var formattedDayMonth = dateFormat == DateFormat.GGMMAA ? $"{day} {month} {year}" : $"{month} {day} {year}";

            string title = string.Empty;
            switch (SelectedPeriod)
            {
                case TelemetryConstants.Period.Day:
                    title = formattedDayMonth;
                    break;
                case TelemetryConstants.Period.Week:
                    // A week title runs from the first series' last point to its first point,
                    // joined by DateDivider. Without a last point it falls back to the single
                    // date.
                    var lastWeekDate = ItemsSource?.FirstOrDefault().ChartDataModels?.LastOrDefault()?.Date;
                    if (lastWeekDate != null)
                    {
                        var (dayW, monthW, yearW) = lastWeekDate.Value.GetDayMonthYearTuple();
                        var formattedDayMonthW = dateFormat == DateFormat.GGMMAA ? $"{dayW} {monthW} {yearW} " : $"{monthW} {dayW} {yearW}";

                        title = $"{formattedDayMonthW} {DateDivider} {formattedDayMonth}";
                    }
                    else
                    {
                        title = formattedDayMonth;
                    }
                    break;
                case TelemetryConstants.Period.Month:
                    title = $"{month} {year}";
                    break;
                case TelemetryConstants.Period.Year:
                    title = $"{year}";
                    break;
            }

            // Title is assigned on the UI thread through MainThread; the switch above leaves it
            // empty for any other period value.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Title = title;
            });

            realm.TryDispose();
        }

        private void InitializeSeries()
        {
            SelectableIconWidgetsColored = GetAllIconWidgetColored();
        }

        private void InitializeRightPanel()
        {
            // Phones get bounds (0, 1, 1, 0.8); every other device type gets (1, 0, 1, 1).
            RightPanelLayoutBounds = UIMeasure.DeviceType != ByMeLib.DeviceType.Phone ? new Rectangle(1, 0, 1, 1) : new Rectangle(0, 1, 1, 0.8);
        }

        private ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> GetDataByPhaseAndPeriod(TelemetryConstants.Phase phaseType, TelemetryConstants.Period period, List<Tuple<TelemetryConstants.SeriesType, int>> seriesType, int window = 0, bool useCachedData = false)
        {
            // Both paths return a new collection; ItemsSource is replaced wholesale by the caller,
            // not edited in place.
            ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> data = useCachedData ? GetCachedDataToPopulateSeries(window) : GetDataToPopulateSeries(phaseType, period, seriesType, window);

            return data;
        }

        private ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> GetDataToPopulateSeries(TelemetryConstants.Phase phaseType, TelemetryConstants.Period period, List<Tuple<TelemetryConstants.SeriesType, int>> seriesType, int window)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var toReturn = new ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)>();
            // The cache and group count are reset so they describe only this refresh. CacheData
            // relies on the empty list to take the group count from the first series.
            _groupedDataPerPeriodAndPhase = new List<IEnumerable<IGrouping<int, ChartDataModel>>>();
            _numberOfGroups = 0;

            try
            {
                // Electricity series must match both the phase and the selected series; other
                // categories check only the series. The index counts only series that pass the
                // filter.
                GetQueryByEnergyCategory(realm, EnergyDataCategory, _gatewayUid, _idSf).ToList().Where(sf => EnergyDataCategory == EnergyCategory.Electricity ? TelemetryExtAndUtils.IsAValidSeries(phaseType, seriesType, sf) : TelemetryExtAndUtils.IsAValidSeries(seriesType, sf)).Select((sf, index) => (Sf: sf, Index: index)).ForEach(tuple =>
                {
                    var (sf, index) = tuple;

                    // The state whose Sfetype matches the period's SFE type carries that period's
                    // telemetry JSON; a system function without it adds nothing to either the
                    // chart or the cache.
                    var stateSf = sf.States.FirstOrDefault(state => state.Sfetype == period.SfeFromPeriod());

                    if (stateSf is not null)
                    {
                        var telemetryJson = JsonConvert.DeserializeObject<TelemetryJson>(stateSf.Value);
                        // Every raw value is divided by UnitConversion before grouping, for
                        // example by 1000 for electricity.
                        var data = telemetryJson.Data.Select(fl => fl / UnitConversion).ToList();

                        var lastUpdate = telemetryJson.LastUpdate;
                        // Sorting by key descending makes window 0 the group with the highest key
                        // for every series.
                        var groupedData = period.GetDataToPopulateLineChart(data, lastUpdate).OrderByDescending(g => g.Key).ToList();

                        // The cache is emptied at the start of this refresh and the first cached
                        // series sets the group count; every later series appends. The cache
                        // therefore holds one entry per valid series with a
                        // state for the period, in query order.
                        CacheData(index, groupedData);

                        // Indexing throws when this series has fewer groups than window. The catch
                        // below logs it and returns the series collected up to that point. Points
                        // are reversed from their order within the group.
                        var chartDataModels = groupedData[window].Reverse().ToList();
                        var seriesTypeEnum = sf.Sstype.GetSeriesTypeFromSs();
                        // A series is drawn only if its Sstype maps to a series type and a widget
                        // with the same (type, id) Uid exists. Otherwise it is still cached above
                        // but not added here.
                        if (seriesTypeEnum.HasValue)
                        {
                            var telemetryId = sf.GetTelemetryId();
                            var iwcUid = Tuple.Create(seriesTypeEnum.Value, telemetryId);

                            var seriesColor = SelectableIconWidgetsColored.FirstOrDefault(iwc => iwc.Uid.Equals(iwcUid))?.IconColor;
                            if (seriesColor is not null)
                            {
                                // IconColor.Item1 is the line colour and Item2 the
                                // highlighted-point colour.
                                var seriesColorTuple = (chartDataModels, seriesColor.Item1, seriesColor.Item2);
                                toReturn.Add(seriesColorTuple);
                            }
                        }
                    }
                });

                return toReturn;
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, and execution falls through to the
                // partial result.
                ex.TraceException();
            }
            finally
            {
                // The Realm is disposed on every path. The returned chart models come from the
                // deserialized JSON, not from live Realm objects.
                realm.TryDispose();
            }

            return toReturn;
        }

        private void CacheData(int index, List<IGrouping<int, ChartDataModel>> groupedData)
        {
            if (_groupedDataPerPeriodAndPhase.Count == 0)
            {
                // Only the first series after a reset sets the count. Example: if the first series
                // has 7 groups and a later one 5, _numberOfGroups stays 7.
                _numberOfGroups = groupedData.Count;
                _groupedDataPerPeriodAndPhase = new List<IEnumerable<IGrouping<int, ChartDataModel>>>();
            }

            _groupedDataPerPeriodAndPhase.Add(groupedData);
        }

        private ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)> GetCachedDataToPopulateSeries(int window)
        {
            var toReturn = new ObservableCollection<(List<ChartDataModel> ChartDataModels, SkiaSharp.SKColor LineSeriesColor, SkiaSharp.SKColor HighlightedPointColor)>();

            // Cached series are paired in order with ItemsSource entries to reuse their colours. A
            // null ItemsSource gives an empty result, and cached series left after ItemsSource
            // runs out are dropped.
            using (var enumerator = ItemsSource?.GetEnumerator())
            {
                if (enumerator is not null)
                {
                    foreach (var groupedData in _groupedDataPerPeriodAndPhase)
                    {
                        if (enumerator.MoveNext())
                        {
                            // ElementAtOrDefault on the cached grouping; a series with fewer
                            // groups than window is left out, since ChangeSelectedWindow checks
                            // only against the first series.
                            var group = groupedData.ElementAtOrDefault(window);
                            // MoveNext has already run, so the colours of a skipped entry are not
                            // carried over to the next cached series.
                            if (group is null) continue;
                            var chartDataModels = group.Reverse().ToList();
                            var (_, lineSeriesColor, highlightedPointColor) = enumerator.Current;
                            var tupleSeries = (chartDataModels, lineSeriesColor, highlightedPointColor);
                            toReturn.Add(tupleSeries);
                        }
                    }
                }
            }

            return toReturn;
        }

        public void AddOrRemoveSeriesFromSelectedSeriesType(IconWidgetColored iconWidgetColored)
        {
            // Reads the widget's current IsSelected: a selected widget adds its Uid, and any other
            // state removes it. The chart itself is not refreshed here.
            var isSelected = iconWidgetColored.IsSelected;
            var uid = iconWidgetColored.Uid;

            if (isSelected)
            {
                // Selecting a series in another unit clears the selection and deselects every
                // other widget, so the selected series share one unit. The unit setter also
                // updates the label.
                if (iconWidgetColored.UnitMeasure != UnitMeasureSelected)
                {
                    SelectedSeriesType.Clear();
                    SelectableIconWidgetsColored.Where(iwc => !ReferenceEquals(iwc, iconWidgetColored)).ForEach(iwc => iwc.IsSelected = false);
                    UnitMeasureSelected = iconWidgetColored.UnitMeasure;
                }

                SelectedSeriesType.Add(uid);
                return;
            }

            SelectedSeriesType.Remove(uid);
        }

        public void ChangeSelectedWindow(Direction direction)
        {
            // Right moves one window up and any other direction one down. Moves are accepted only
            // inside 0 to _numberOfGroups - 1; for example, with 7 groups at window 6, Right gives
            // 7 and is ignored. An accepted move replays cached data and recomputes the title.
            var newSelectedWindow = SelectedWindow;

            if (direction == Direction.Right)
            {
                newSelectedWindow++;
            }
            else
            {
                newSelectedWindow--;
            }

            if (newSelectedWindow >= 0 && newSelectedWindow < _numberOfGroups)
            {
                SelectedWindow = newSelectedWindow;
                UpdateLineChart(true);
                UpdateTitle();
            }
        }

        /// <summary>
        /// Builds one widget per distinct (series type, telemetry id), preselects up to three whose
        /// unit matches UnitMeasureSelected, and returns them sorted by series type.
        /// </summary>
        private ObservableCollection<IconWidgetColored> GetAllIconWidgetColored()
        {
            var colorsFactory = new TelemetryColorsFactory();
            var iwcList = new List<IconWidgetColored>();

            var realm = ByMeRealmProvider.GetRealm();
            var selectedIcons = 0;

            try
            {
                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored Querying...");
                var totalSFs = GetQueryByEnergyCategory(realm, EnergyDataCategory, _gatewayUid, _idSf).ToList();

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored SetDefaultUnitMeasure...");
                // Runs before the loop so that, for water and gas, the unit compared below is one
                // that some system function actually reports.
                SetDefaultUnitMeasure(totalSFs);

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored Foreach 1...");
                totalSFs.ForEach(sf =>
                {
                    try
                    {
                        var seriesType = sf.Sstype.GetSeriesTypeFromSs();
                        if (seriesType is not null)
                        {
                            bool isWaterSourceMeasureCounter = seriesType == TelemetryConstants.SeriesType.WaterMvc;
                            bool isMeasureCounter = seriesType == TelemetryConstants.SeriesType.ElectricityEvc ||
                                                seriesType == TelemetryConstants.SeriesType.GasMupc ||
                                                seriesType == TelemetryConstants.SeriesType.WaterMuc ||
                                                seriesType == TelemetryConstants.SeriesType.ThermostatHeatingRemaining;

                            var id = sf.GetTelemetryId();
                            var title = CreateIwcTitle(sf, seriesType.Value);
                            var iwcUid = Tuple.Create(seriesType.Value, id);

                            // Thermostat widgets always use the selected unit; the others use the
                            // system function's own unit state and fall back to the selected unit.
                            var unitMeasure = EnergyDataCategory == EnergyCategory.Thermostat ? UnitMeasureSelected : sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_UnitOfMeasure")?.Value ?? UnitMeasureSelected;

                            // When two system functions share a Uid, only the first gets a widget.
                            if (!iwcList.Select(iw => iw.Uid).Contains(iwcUid))
                            {
                                var colorsTuple = colorsFactory.GetCoupleOfColorsForType(seriesType.Value);
                                var sfvm = IconWidgetConverter.FromISystemFunction(sf);

                                UpdateTopTitleIfThermostat(sfvm);

                                var iwc = new IconWidgetColored(colorsTuple, title, sfvm.TopTitle, iwcUid, unitMeasure)
                                {
                                    IsSelected = unitMeasure == UnitMeasureSelected
                                };

                                // Counter series are appended and the others inserted at the
                                // front. The stable OrderBy below keeps this relative order within
                                // the same series type.
                                if (isWaterSourceMeasureCounter || isMeasureCounter)
                                {
                                    iwcList.Add(iwc);
                                }
                                else
                                {
                                    iwcList.Insert(0, iwc);
                                }
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        LogBroker.Instance.TraceInfo($"SS_Type = {sf.Sstype}");
                        LogBroker.Instance.TraceError(ex.Message);
                    }
                });

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored OrderBy...");
                var tempList = iwcList.OrderBy(iwc => iwc.Uid.Item1);

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored Ordered...");
                var result = new ObservableCollection<IconWidgetColored>(tempList);

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored Foreach 2...");
                // Only the first three selected widgets in sorted order stay selected. Example:
                // five kWh widgets leave the first three selected and clear the last two.
                result.ForEach(icon =>
                {
                    if (icon.IsSelected && selectedIcons < 3) selectedIcons++;
                    else icon.IsSelected = false;
                });

                // The panel button is shown only when there are more widgets than the three that
                // can be preselected.
                SetPanelButtonVisible = result.Count > 3;

                LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ViewModel InitializeSeries GetAllIconWidgetColored Finished");
                return result;
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }

            // Reached only after an unexpected exception: it returns what was collected so far,
            // sorted, without the three-selection cap and without setting SetPanelButtonVisible.
            return new ObservableCollection<IconWidgetColored>(iwcList.OrderBy(iwc => iwc.Uid.Item1).ToList());
        }

        /// <summary>
        /// Updates existing widgets in place, matched by Uid, with a new title, top title and unit.
        /// No widget is added for a new system function, and none is removed.
        /// </summary>
        private void UpdateAllIconWidgetColored(ObservableCollection<IconWidgetColored> iwcListOrdered)
        {
            var realm = ByMeRealmProvider.GetRealm();

            try
            {
                var totalSFs = GetQueryByEnergyCategory(realm, EnergyDataCategory, _gatewayUid, _idSf).ToList();
                // May change UnitMeasureSelected, and with it the label, when the stored unit is
                // no longer reported by any water or gas system function.
                SetDefaultUnitMeasure(totalSFs);

                totalSFs.ForEach(sf =>
                {
                    try
                    {
                        var seriesType = sf.Sstype.GetSeriesTypeFromSs();
                        if (seriesType is not null)
                        {
                            var id = sf.GetTelemetryId();
                            var title = CreateIwcTitle(sf, seriesType.Value);
                            var iwcUid = Tuple.Create(seriesType.Value, id);

                            var unitMeasure = EnergyDataCategory == EnergyCategory.Thermostat ? UnitMeasureSelected : sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_UnitOfMeasure")?.Value ?? UnitMeasureSelected;

                            var index = iwcListOrdered.Select(iw => iw.Uid).IndexOf(iwcUid);
                            if (index >= 0)
                            {
                                var sfvm = IconWidgetConverter.FromISystemFunction(sf);

                                UpdateTopTitleIfThermostat(sfvm);

                                iwcListOrdered[index].UpdateIconWidgetColored(title, sfvm.TopTitle, unitMeasure);
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        LogBroker.Instance.TraceInfo($"SS_Type = {sf.Sstype}");
                        LogBroker.Instance.TraceError(ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Applies only to thermostat telemetry widgets: the top title becomes the MeasureCounter
        /// value divided by UnitConversion, rounded to one decimal, with the selected unit.
        /// </summary>
        private void UpdateTopTitleIfThermostat(IconWidgetViewModel sfvm)
        {
            // Must update the topTitle of the selected SF if the SF is a Thermostat
            if (sfvm is not null && sfvm.Category == ItemsCategory.TelemetriaTermostato)
            {
                // Stays empty, so the top title is cleared, when the state is missing or does not
                // parse.
                string topTitle = String.Empty;
                var state = sfvm.Model?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_MeasureCounter")?.Value;

                LogBroker.Instance.TraceDebug($"HISTORICALDATA 1 -> {state} | {state is not null} | {UnitMeasureSelected}");

                if (state is not null)
                {
                    var roundedState = state.RoundTelemetryValueString();
                    LogBroker.Instance.TraceDebug($"HISTORICALDATA 2 -> {roundedState} | {!string.IsNullOrWhiteSpace(roundedState)}");

                    // The invariant culture makes '.' the decimal separator whatever the device
                    // locale.
                    if (!string.IsNullOrWhiteSpace(roundedState) && Single.TryParse(roundedState, NumberStyles.Float, CultureInfo.InvariantCulture, out float residualVal))
                    {
                        // Example: a parsed value of 150 with UnitConversion 60 gives 150 / 60 =
                        // 2.5, so the top title reads "2.5 h" when the unit is h.
                        var residualValueDouble = Math.Round(residualVal / UnitConversion, 1);
                        LogBroker.Instance.TraceDebug($"HISTORICALDATA 3 -> {residualVal} | {UnitConversion} | {residualValueDouble} ");
                        topTitle = $"{residualValueDouble} {UnitMeasureSelected}";
                    }
                }
                LogBroker.Instance.TraceDebug($"HISTORICALDATA 4 -> {topTitle}");

                sfvm.TopTitle = topTitle;
            }
        }

        private string CreateIwcTitle(SystemFunctionData sf, TelemetryConstants.SeriesType type)
        {
            // Counter series show the system function's localized name; every other type shows the
            // series type's translation.
            switch (type)
            {
                case TelemetryConstants.SeriesType.WaterMvc:
                case TelemetryConstants.SeriesType.ElectricityEvc:
                case TelemetryConstants.SeriesType.GasMupc:
                case TelemetryConstants.SeriesType.WaterMuc:
                case TelemetryConstants.SeriesType.ThermostatHeatingRemaining:
                    return sf.TryGetLocalizedName();
                default:
                    return type.GetSeriesTypeTranslation();
            }
        }

        private void SetDefaultUnitMeasure(List<SystemFunctionData> sfList)
        {
            // Only categories other than Electricity and Thermostat are adjusted, and only when no
            // system function reports the current unit. An empty list always enters this branch.
            if (EnergyDataCategory != EnergyCategory.Electricity && EnergyDataCategory != EnergyCategory.Thermostat && !sfList.Any(sf => sf.States.Any(s => s.Sfetype == "SFE_State_UnitOfMeasure" && s.Value == UnitMeasureSelected)))
            {
                // Only the first system function's unit state is read; if it has none, the
                // category default is restored even when later ones report a unit.
                UnitMeasureSelected = sfList.Select(sf => sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_UnitOfMeasure")?.Value).FirstOrDefault();
                if (UnitMeasureSelected is null)
                {
                    DefaultUnitMeasure(EnergyDataCategory);
                }
            }
        }

        /// <summary>
        /// Returns an empty list for every category except Electricity. Otherwise it lists the
        /// distinct phases of all electricity system functions in first-seen order. Exceptions
        /// propagate, but the Realm is still disposed.
        /// </summary>
        public List<TelemetryConstants.Phase> GetPhases()
        {
            var phaseTOView = new List<TelemetryConstants.Phase>();
            if (EnergyDataCategory != EnergyCategory.Electricity)
            {
                return phaseTOView;
            }

            var realm = ByMeRealmProvider.GetRealm();

            try
            {
                Queries.GetTelemetryElectricityData(realm).ToList().Select(x => x.Sstype).Distinct().ForEach(ss =>
                {
                    var phase = ss.GetPhaseFromSs();
                    if (!phaseTOView.Contains(phase))
                    {
                        phaseTOView.Add(phase);
                    }
                });
                return phaseTOView;
            }
            finally
            {
                realm.TryDispose();
            }
        }

        private static IQueryable<SystemFunctionData> GetQueryByEnergyCategory(Realm realm, EnergyCategory energyCategory, string gatewayUid = null, int? idSf = null)
        {
            // The thermostat query is narrowed by gateway and by idSf, with 0 when idSf is null;
            // an unknown category falls back to the electricity query.
            IQueryable<SystemFunctionData> queryResult = energyCategory switch
            {
                EnergyCategory.Electricity => Queries.GetTelemetryElectricityData(realm),
                EnergyCategory.Water => Queries.GetTelemetryWaterData(realm),
                EnergyCategory.Gas => Queries.GetTelemetryGasData(realm),
                EnergyCategory.Thermostat => Queries.GetTelemetryThermostatData(realm, gatewayUid, idSf ?? 0),
                _ => Queries.GetTelemetryElectricityData(realm),
            };
            return queryResult;
        }

        private void DefaultUnitMeasure(EnergyCategory category)
        {
            // Assigning through the property also updates UnitMeasureSelectedLabel.
            UnitMeasureSelected = category switch
            {
                EnergyCategory.Electricity => "kWh",
                EnergyCategory.Water => "L",
                EnergyCategory.Gas => "m3",
                EnergyCategory.Thermostat => "h",
                _ => "kWh",
            };
        }

        private void SetUnitMeasure(string unitMeasure)
        {
            UnitMeasureSelectedLabel = GetUnitOfMeasureLabel(unitMeasure);
        }

        private string GetUnitOfMeasureLabel(string unitMeasure)
        {
            // Matching is case-insensitive through ToLower; a null or unrecognized unit shows the
            // kWh label.
            return unitMeasure?.ToLower() switch
            {
                "m3" => AppResources.m3Text,
                "kcal" => AppResources.kcalText,
                "l" => AppResources.LText,
                "kj" => AppResources.kJText,
                "min" => AppResources.minuteText,
                "h" => AppResources.hourText,
                _ => AppResources.kWhText
            };
        }

        public void Dispose()
        {
            // Releases the page-lifetime Realm and the subscription token together, which stops
            // further TelemetryCallback calls.
            _realm.TryDispose();
            _telemetrySubscription.TryDispose();
        }
    }
}
