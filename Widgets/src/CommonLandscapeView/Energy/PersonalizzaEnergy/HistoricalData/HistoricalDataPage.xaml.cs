/*
 * Shows a page of historical energy charts: it builds a line chart, a right side panel of
 * selectable series widgets, phase and period buttons and, on devices that are not MTS, a top bar
 * with title and close button. The constructor creates the view model, binds it as BindingContext
 * and builds the controls in a fixed order. Two bindable properties pass the view model's chart
 * data and axis frequency on to the chart. Button, panel and swipe events update the view model's
 * selection on the UI thread, then ask it to redraw the chart on a background task. Event handlers
 * are attached in OnAppearing and detached in OnDisappearing, and the close command removes the
 * page from navigation and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Helper;
using ByMeLib.Resx;
using static ByMeLib.TelemetryConstants;
using Comm.Log;
using Swordfish.NET.General;
using Widgets.Common;
using Widgets.CommonLandscapeView.Energy.View;
using Widgets.CustomButton;
using Widgets.LineChartWidget;
using Widgets.Media.View.Svg;
using Widgets.VideoCallElement;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Essentials;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.HistoricalData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class HistoricalDataPage : ByMeContentPage
    {
        #region Members

        /// <summary>
        /// Duration in milliseconds of the panel's open and close slide; CloseRightPanel(0) in
        /// OnSizeAllocated uses zero instead, so the first close is instant.
        /// </summary>
        private const uint RightPanelAnimationTime = 250;
        /// <summary>
        /// Fraction of the page width by which the right panel is shifted right when closed, so
        /// only the part left of that point stays on screen.
        /// </summary>
        private const double ClosedRightPanelPercentage = 0.78;

        /// <summary>
        /// Columns the panel needs for a widget count, at three widgets per column and at most four
        /// columns: 1 to 3 give 1, 4 gives 2, 7 gives 3, 10 or 11 give 4, and 12 or more also give
        /// 4. For 0, integer division gives (-1)/3 = 0, so 1 column.
        /// </summary>
        private static readonly Func<int, int> GetNumberOfColumnFromNumberOfElements = elements => elements >= 12 ? 4 : (elements - 1) / 3 + 1;
        /// <summary>
        /// Shift used when the panel is open, 0.15 less per column: 1 column gives 0.78, 2 give
        /// 0.63, 3 give 0.48, 4 give 0.33. With one column this equals ClosedRightPanelPercentage,
        /// so for up to three widgets opening does not move the panel.
        /// </summary>
        private static readonly Func<int, double> GetOpenedPercentageOfRightPanel = elements => (-0.15 * GetNumberOfColumnFromNumberOfElements(elements) + 0.93);

        private LineChartWidget.ByMeLineChart _byMeLineChart;
        private readonly HistoricalDataPageVm _viewModel;
        /// <summary>
        /// Set once in InitializeRightPanel from the widget count; OpenRightPanel multiplies the
        /// page width by it.
        /// </summary>
        private double _openedRightPanelPercentage;
        /// <summary>
        /// Created only by InitializeTopBar, so it is set only on devices that are not MTS;
        /// SubscribeAllButtons uses the XAML CloseButton on MTS instead.
        /// </summary>
        LeftBottomSvgButton _closeButton;
        IDisposable _swipeDisposable;
        /// <summary>
        /// One-shot subscription from OnAppearing that reveals the content after the spinner;
        /// disposed in Dispose.
        /// </summary>
        IDisposable _timer;
        
        /// <summary>
        /// Bound to the view model's ItemsSource in InitializeChart; each item is one series with
        /// its points and the colours for its minimum and maximum values. ItemsSourceChanged
        /// forwards new values to the chart.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(ObservableCollection<(List<ChartDataModel> Items, SkiaSharp.SKColor MinValueColor, SkiaSharp.SKColor MaxValueColor)>), typeof(HistoricalDataPage), null, BindingMode.OneWay, null, ItemsSourceChanged);
        /// <summary>
        /// Bound to the view model's DateTimeAxisFrequency; the change callback copies the value to
        /// the chart's axis.
        /// </summary>
        public static readonly BindableProperty DateTimeAxisFrequencyProperty = BindableProperty.Create("DateTimeAxisFrequency", typeof(DateTimeAxisFrequency), typeof(HistoricalDataPage), DateTimeAxisFrequency.Month, BindingMode.OneWay, null, DateTimeAxisFrequencyChanged);

        #endregion
        #region Constructors

        /// <summary>
        /// All parameters are passed unchanged to the view model. InitializeChart must run before
        /// InitializeCommands and the other steps, and before any binding callback, because the
        /// callbacks and the close handlers use _byMeLineChart.
        /// </summary>
        public HistoricalDataPage(EnergyCategory category = EnergyCategory.Electricity, string gatewayUid = null, int? idSf = null)
        {
            LogBroker.Instance.TraceDebug("ENERGYSTAT: PRE HistoricalDataPage ctor...");
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _viewModel = new HistoricalDataPageVm(category, gatewayUid, idSf);
            BindingContext = _viewModel;
            
            if(!Constants.UIMeasure.DeviceType.IsMts())
            {
                InitializeTopBar();
            }

            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ctor InitializeChart...");
            InitializeChart();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ctor InitializeCommands...");
            InitializeCommands();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ctor InitializeRightPanel...");
            InitializeRightPanel();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ctor InitializeButtons...");
            InitializeButtons();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage ctor VisibleButtons...");
            VisibleButtons();
            LogBroker.Instance.TraceDebug("ENERGYSTAT: POST HistoricalDataPage ctor");
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Makes sure the instant close in OnSizeAllocated runs only on the first valid size, so
        /// later resizes do not close a panel the user opened.
        /// </summary>
        bool _isPanelAlreadyClosed;

        /// <summary>
        /// Layout can call this with zero sizes before the page is measured. The panel's closed
        /// position is a fraction of Width, so the first close waits until a real size is known.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
            {
                _viewModel.SetSize(width, height);
                if (!_isPanelAlreadyClosed)
                {
                    CloseRightPanel(0);
                    _isPanelAlreadyClosed = true;
                }
            }
        }

        /// <summary>
        /// Handlers are attached here and detached in OnDisappearing, so each appearance adds
        /// exactly one subscription per event.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            SubscribeAllButtons();
            _viewModel.PropertyChanged += _viewModel_UnitMeasureSelectedLabelChanged;
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage OnAppearing");

            // Shows the main grid and panel and hides the spinner two seconds after the page
            // appears. The timer fires off the UI thread, so the visibility changes are posted to
            // the main thread.
            _timer = Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ =>
            {
                MainThread.BeginInvokeOnMainThread(() => 
                {
                    MainGrid.IsVisible = true;
                    RightPanel.IsVisible = true;
                    SpinnerView.IsVisible = false;
                    LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage OnAppearing POST SpinnerView");
                });
            });
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            UnsubscribeAllButtons();
            _viewModel.PropertyChanged -= _viewModel_UnitMeasureSelectedLabelChanged;
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage OnDisappearing");
        }

        /// <summary>
        /// Releases the timer, the tap handlers added in InitializeRightPanel, the swipe
        /// subscription, the view model, the chart and the panel. It is called from the close
        /// command after the page leaves the navigation stack.
        /// </summary>
        public override void Dispose()
        {
            _timer.TryDispose();
            _viewModel.SelectableIconWidgetsColored.ForEach(iconWidgetColored => iconWidgetColored.Tapped -= Iwc_Tapped);
            _swipeDisposable.TryDispose();
            _viewModel.TryDispose();
            _byMeLineChart.TryDispose();
            RightPanel.TryDispose();
        }
        #endregion
        #region HighLevelMethods

        /// <summary>
        /// Property-changed callback for ItemsSource. It relies on InitializeChart creating the
        /// chart before setting the binding that can fire it.
        /// </summary>
        static void ItemsSourceChanged(BindableObject bindable, object oldvalue, object newvalue) => ((HistoricalDataPage)bindable)._byMeLineChart.ItemsSource = (ObservableCollection<(List<ChartDataModel> Items, SkiaSharp.SKColor MinValueColor, SkiaSharp.SKColor MaxValueColor)>)newvalue;
        static void DateTimeAxisFrequencyChanged(BindableObject bindable, object oldvalue, object newvalue) => ((HistoricalDataPage)bindable)._byMeLineChart.DateTimeAxisFrequency = (DateTimeAxisFrequency)newvalue;

        /// <summary>
        /// The close command is stored on the view model, and both close button handlers run it. It
        /// disposes the panel, removes this page from the navigation stack, then calls Dispose.
        /// </summary>
        void InitializeCommands()
        {
            _viewModel.CloseCommand = new Command(() =>
            {
                RightPanel.Dispose();
                Navigation.RemovePage(this);
                Dispose();
            });
        }

        /// <summary>
        /// Keeps the chart's secondary axis title in step with the unit of measure chosen in the
        /// view model; other property changes are ignored.
        /// </summary>
        void _viewModel_UnitMeasureSelectedLabelChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UnitMeasureSelectedLabel" && _byMeLineChart != null)
            {
                _byMeLineChart.SecondaryAxisTitle = _viewModel.UnitMeasureSelectedLabel;
            }            
        }

        /// <summary>
        /// Same action for the close button whose Clicked event passes EventArgsButtonClicked; the
        /// overload below takes plain EventArgs, and SubscribeAllButtons attaches whichever matches
        /// each button's event type.
        /// </summary>
        void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _viewModel.CloseCommand.Execute(null);
        }

        void CloseButton_Clicked(object sender, EventArgs e)
        {
            _viewModel.CloseCommand.Execute(null);
        }

        /// <summary>
        /// Builds the top bar in code as a proportional AbsoluteLayout covering the left half of
        /// the page and the top 11% of its height, holding a close button bound to
        /// TopBarSVGLeftImage and a title bound to Title.
        /// </summary>
        void InitializeTopBar()
        {
            var topbarContainer = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutFlags(topbarContainer, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(topbarContainer, new Rectangle(0, 0, 0.5, 0.11));

            var buttonHorizontalMargin = 0.0;
            var buttonVerticalMargin = 0.0;
            var buttonWidth = 0.0;
            var buttonHeight = 0.0;

            var titleVerticalMargin = 0.0;
            var titleHorizontalMargin = 0.0;
            var titleWidth = 0.0;
            var titleHeight = 0.0;

            // Only Tablet7 and Tablet5 have proportions here; any other device type keeps the zero
            // values declared above.
            switch (Constants.UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.Tablet7:
                    buttonHorizontalMargin = 0.049;
                    buttonVerticalMargin = 0.55;
                    buttonWidth = 0.04;
                    buttonHeight = 0.4;
                    titleVerticalMargin = 0.136;
                    titleHorizontalMargin = 0.55;
                    titleWidth = 0.37;
                    titleHeight = 0.5;
                    break;

                case ByMeLib.DeviceType.Tablet5:
                    buttonWidth = 0.03;
                    buttonHeight = 0.4;
                    buttonHorizontalMargin = 0.052;
                    buttonVerticalMargin = 0.55;
                    titleVerticalMargin = 0.153;
                    titleHorizontalMargin = 0.55;
                    titleWidth = 0.37;
                    titleHeight = 0.5;
                    break;
            }

            _closeButton = new LeftBottomSvgButton { VerticalOptions = LayoutOptions.Center, AutomationId = "CloseButton" };
            _closeButton.SetBinding(LeftBottomSvgButton.ImageProperty, new Binding("TopBarSVGLeftImage"));
            // Positions are given as fractions of a reference area the size of the whole device
            // width by 11% of its height, matching the container's proportional bounds.
            _closeButton.SetLayoutBoundsInAbsoluteLayoutAsPercentage(Constants.UIMeasure.DeviceWidth, Constants.UIMeasure.DeviceHeight * 0.11, buttonHorizontalMargin, buttonVerticalMargin, buttonWidth, buttonHeight);
            topbarContainer.Children.Add(_closeButton);

            var titleLabel = new Label
            {
                FontSize = Constants.UIMeasure.BigFontSize_Default,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                Padding = new Thickness(0)
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
            // The title's values are passed in the same argument positions as the button's.
            titleLabel.SetLayoutBoundsInAbsoluteLayoutAsPercentage(Constants.UIMeasure.DeviceWidth, Constants.UIMeasure.DeviceHeight * 0.11, titleVerticalMargin, titleHorizontalMargin, titleWidth, titleHeight);
            topbarContainer.Children.Add(titleLabel);

            MainLayout.Children.Add(topbarContainer);
        }

        /// <summary>
        /// Creates the chart, sets its axis title, then binds the two page properties so their
        /// callbacks find a chart. The swipe stream is stored for disposal and sends each swipe to
        /// OnSwipePerformed.
        /// </summary>
        void InitializeChart()
        {
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage InitializeChart ByMeLineChart calling...");
            _byMeLineChart = new LineChartWidget.ByMeLineChart();
            _byMeLineChart.SecondaryAxisTitle = _viewModel.UnitMeasureSelectedLabel;
            SetBinding(ItemsSourceProperty, new Binding("ItemsSource"));
            SetBinding(DateTimeAxisFrequencyProperty, new Binding("DateTimeAxisFrequency"));
            _swipeDisposable = _byMeLineChart.CustomZoomPanBehaviours.PerformedSwipe.Subscribe(OnSwipePerformed);
            LogBroker.Instance.TraceDebug("ENERGYSTAT: HistoricalDataPage InitializeChart ByMeLineChart Content...");
            LineChartContentView.Content = _byMeLineChart;
        }
        /// <summary>
        /// Takes a snapshot of the view model's selectable widgets, hooks each one's tap event, and
        /// sizes the open position from the snapshot's count. For example, 5 widgets need 2
        /// columns, so the opened shift is 0.63.
        /// </summary>
        void InitializeRightPanel()
        {
            var selected_widgets_list = _viewModel.SelectableIconWidgetsColored.ToList();
            foreach (var iwc in selected_widgets_list)
            {
                iwc.Tapped += Iwc_Tapped;
            }
            var element_number = selected_widgets_list.Count;
            _openedRightPanelPercentage = GetOpenedPercentageOfRightPanel(element_number);
            RightPanel.ItemsSource = selected_widgets_list;
        }

        /// <summary>
        /// Shows only the phase buttons whose phase the view model reports, so a single-phase
        /// installation shows only the matching buttons.
        /// </summary>
        void VisibleButtons()
        {
            var phases = _viewModel.GetPhases();
            FirstPhaseButton.IsVisible = phases.Contains(Phase.L1);
            SecondPhaseButton.IsVisible = phases.Contains(Phase.L2);
            ThirdPhaseButton.IsVisible = phases.Contains(Phase.L3);
            AllPhaseButton.IsVisible = phases.Contains(Phase.Global);
        }
        /// <summary>
        /// The IconCategory strings set here are also how PhaseButton_Clicked and
        /// PeriodButton_Clicked tell the buttons apart, so any change must be made in both places.
        /// The total and day buttons start highlighted, and the others start as unfilled white.
        /// </summary>
        void InitializeButtons()
        {
            FirstPhaseButton.IconCategory = "SS_energy_graf_F1";
            SecondPhaseButton.IconCategory = "SS_energy_graf_F2";
            ThirdPhaseButton.IconCategory = "SS_energy_graf_F3";
            AllPhaseButton.IconCategory = "SS_energy_graf_Tot";
            AllPhaseButton.IconBackgroundColor = UIHelper.Yellow;
            AllPhaseButton.IconColor = Color.Black;

            // Day, week and year use different icon sets when the language name contains "it";
            // month uses the same icon in both.
            if (Languages.CurrentLanguage.Name.Contains("it"))
            {
                DayButton.IconCategory = "SS_energy_graf_giorno";
                WeekButton.IconCategory = "SS_energy_graf_sett";
                MonthButton.IconCategory = "SS_energy_graf_mese";
                YearButton.IconCategory = "SS_energy_graf_anno";
            }
            else
            {
                DayButton.IconCategory = "SS_energy_graf_day";
                WeekButton.IconCategory = "SS_energy_graf_week";
                MonthButton.IconCategory = "SS_energy_graf_mese";
                YearButton.IconCategory = "SS_energy_graf_year";
            }

            DayButton.IconBackgroundColorFill = true;
            DayButton.IconBackgroundColor = UIHelper.Yellow;
            DayButton.IconColor = Color.Black;

            WeekButton.IconBackgroundColor = Color.White;
            WeekButton.IconBackgroundColorFill = false;

            MonthButton.IconBackgroundColor = Color.White;
            MonthButton.IconBackgroundColorFill = false;

            YearButton.IconBackgroundColor = Color.White;
            YearButton.IconBackgroundColorFill = false;
        }

        /// <summary>
        /// The panel reports its current state, so this toggles it: an open panel slides closed and
        /// a closed one slides open, each over RightPanelAnimationTime.
        /// </summary>
        void RightPanel_ButtonTapped(object sender, PanelEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(
                () =>
                {
                    if (e.IsPanelOpen)
                    {
                        CloseRightPanel(RightPanelAnimationTime);
                    }
                    else
                    {
                        OpenRightPanel(RightPanelAnimationTime);
                    }
                }
            );
        }

        /// <summary>
        /// Slides the panel horizontally to Width times 0.78; with a 1000-unit page the panel's
        /// left edge ends 780 units from the page's left.
        /// </summary>
        void CloseRightPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                RightPanel.TranslateTo(Width * ClosedRightPanelPercentage, 0, timer);
            });
        }

        /// <summary>
        /// Slides to the opened fraction of Width; with four columns and a 1000-unit page the shift
        /// is 330, showing more of the panel than when closed.
        /// </summary>
        void OpenRightPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                RightPanel.TranslateTo(Width * _openedRightPanelPercentage, 0, timer);
            });
        }

        /// <summary>
        /// Keeps between one and three series selected. The first branch sets the widget back to
        /// selected when only one series is in the view model's selection. The second sets it back
        /// to unselected when it is selected and three are already chosen. Only otherwise does the
        /// view model's selection change and the chart redraw on a background task.
        /// </summary>
        void Iwc_Tapped(object sender, EventArgsIconColoredTapped e)
        {
            var iwc = sender as IconWidgetColored;
            if (iwc != null)
            {
                var isSelected = iwc.IsSelected;
                var numberSelectedWidgets = _viewModel.SelectedSeriesType.Count;
                if ((!isSelected) && numberSelectedWidgets == 1) //widget non selezionato ma ce ne è solo uno selezionato
                {
                    iwc.IsSelected = true;
                }
                //widget selezionato e ce ne sono 3 selezionati allora posso solo deselezionare
                else if ((isSelected) && numberSelectedWidgets == 3)
                {
                    iwc.IsSelected = false;
                }
                else
                {
                    _viewModel.AddOrRemoveSeriesFromSelectedSeriesType(iwc);
                    Task.Run(() =>
                    {
                        _viewModel.UpdateLineChart(false);
                    });
                }
            }
        }

        /// <summary>
        /// Moves the chart's time window in the swipe direction; the view model does this work on a
        /// background task so the gesture is not blocked.
        /// </summary>
        private void OnSwipePerformed(Direction direction)
        {
            Task.Run(() =>
            {
                _viewModel.ChangeSelectedWindow(direction);
            });
        }

        /// <summary>
        /// Attaches the panel, phase, period and close handlers. On MTS the close handler goes on
        /// the XAML CloseButton, and on other devices on the button built by InitializeTopBar,
        /// which exists only there.
        /// </summary>
        void SubscribeAllButtons()
        {
            RightPanel.ButtonTapped += RightPanel_ButtonTapped;

            FirstPhaseButton.Clicked += PhaseButton_Clicked;
            SecondPhaseButton.Clicked += PhaseButton_Clicked;
            ThirdPhaseButton.Clicked += PhaseButton_Clicked;
            AllPhaseButton.Clicked += PhaseButton_Clicked;

            DayButton.Clicked += PeriodButton_Clicked;
            WeekButton.Clicked += PeriodButton_Clicked;
            MonthButton.Clicked += PeriodButton_Clicked;
            YearButton.Clicked += PeriodButton_Clicked;

            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                CloseButton.Clicked += CloseButton_Clicked;
            }
            else
            {
                _closeButton.Clicked += CloseButton_Clicked;
            }
            
        }

        /// <summary>
        /// Mirrors SubscribeAllButtons handler by handler, so each appear and disappear pair leaves
        /// no extra subscriptions.
        /// </summary>
        void UnsubscribeAllButtons()
        {
            RightPanel.ButtonTapped -= RightPanel_ButtonTapped;

            FirstPhaseButton.Clicked -= PhaseButton_Clicked;
            SecondPhaseButton.Clicked -= PhaseButton_Clicked;
            ThirdPhaseButton.Clicked -= PhaseButton_Clicked;
            AllPhaseButton.Clicked -= PhaseButton_Clicked;

            DayButton.Clicked -= PeriodButton_Clicked;
            WeekButton.Clicked -= PeriodButton_Clicked;
            MonthButton.Clicked -= PeriodButton_Clicked;
            YearButton.Clicked -= PeriodButton_Clicked;

            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                CloseButton.Clicked -= CloseButton_Clicked;
            }
            else
            {
                _closeButton.Clicked -= CloseButton_Clicked;
            }
        }

        /// <summary>
        /// Resets all phase buttons to grey, then highlights the tapped one and sets the view
        /// model's phase by matching its IconCategory. The reset is posted to the main thread
        /// before the highlight, so the highlight is applied after it. The chart is then redrawn on
        /// a background task.
        /// </summary>
        void PhaseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            UnSelectAllPhaseButtons();
            MainThread.BeginInvokeOnMainThread(
                () =>
                {
                    var button = (CircularButton)sender;
                    if (button.IconCategory == "SS_energy_graf_F1")
                    {
                        FirstPhaseButton.IconBackgroundColor = UIHelper.Yellow;
                        FirstPhaseButton.IconColor = Color.Black;
                        _viewModel.SelectedPhase = Phase.L1;
                    }
                    else if (button.IconCategory == "SS_energy_graf_F2")
                    {
                        SecondPhaseButton.IconBackgroundColor = UIHelper.Yellow;
                        SecondPhaseButton.IconColor = Color.Black;
                        _viewModel.SelectedPhase = Phase.L2;
                    }
                    else if (button.IconCategory == "SS_energy_graf_F3")
                    {
                        ThirdPhaseButton.IconBackgroundColor = UIHelper.Yellow;
                        ThirdPhaseButton.IconColor = Color.Black;
                        _viewModel.SelectedPhase = Phase.L3;
                    }
                    else if (button.IconCategory == "SS_energy_graf_Tot")
                    {
                        AllPhaseButton.IconBackgroundColor = UIHelper.Yellow;
                        AllPhaseButton.IconColor = Color.Black;
                        _viewModel.SelectedPhase = Phase.Global;
                    }
                    Task.Run(() =>
                    {
                        _viewModel.UpdateLineChart(false);
                    });
                }
            );
        }

        /// <summary>
        /// Grey background and white icon is the unselected look for phase buttons; the selected
        /// look is yellow with a black icon.
        /// </summary>
        void UnSelectAllPhaseButtons()
        {
            MainThread.BeginInvokeOnMainThread(
                    () =>
                    {
                        FirstPhaseButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                        FirstPhaseButton.IconColor = Color.White;

                        SecondPhaseButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                        SecondPhaseButton.IconColor = Color.White;

                        ThirdPhaseButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                        ThirdPhaseButton.IconColor = Color.White;

                        AllPhaseButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                        AllPhaseButton.IconColor = Color.White;
                    }
                );
        }

        /// <summary>
        /// Same pattern as the phase buttons: reset all period buttons, then highlight the tapped
        /// one and set the view model's period, matching either language's icon name.
        /// </summary>
        void PeriodButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            UnselectAllPeriodButtons();
            MainThread.BeginInvokeOnMainThread(
                () =>
                {
                    var button = (CircularButton) sender;
                    if (button.IconCategory == "SS_energy_graf_giorno" ||
                        button.IconCategory == "SS_energy_graf_day")
                    {
                        DayButton.IconBackgroundColorFill = true;
                        DayButton.IconBackgroundColor = UIHelper.Yellow;
                        DayButton.IconColor = Color.Black;
                        _viewModel.SelectedPeriod = Period.Day;
                    }
                    else if (button.IconCategory == "SS_energy_graf_sett" ||
                             button.IconCategory == "SS_energy_graf_week")
                    {
                        WeekButton.IconBackgroundColorFill = true;
                        WeekButton.IconBackgroundColor = UIHelper.Yellow;
                        WeekButton.IconColor = Color.Black;
                        _viewModel.SelectedPeriod = Period.Week;
                    }
                    else if (button.IconCategory == "SS_energy_graf_mese" ||
                             button.IconCategory == "SS_energy_graf_mese")
                    {
                        MonthButton.IconBackgroundColorFill = true;
                        MonthButton.IconBackgroundColor = UIHelper.Yellow;
                        MonthButton.IconColor = Color.Black;
                        _viewModel.SelectedPeriod = Period.Month;
                    }
                    else if (button.IconCategory == "SS_energy_graf_anno" ||
                             button.IconCategory == "SS_energy_graf_year")
                    {
                        YearButton.IconBackgroundColorFill = true;
                        YearButton.IconBackgroundColor = UIHelper.Yellow;
                        YearButton.IconColor = Color.Black;
                        _viewModel.SelectedPeriod = Period.Year;
                    }
                    // SelectedWindow is reset to 0 before the redraw so the chart for the new
                    // period starts from window 0 and not from the window swiped to under the old
                    // period; the title is then updated for the new period.
                    Task.Run(() =>
                    {
                        _viewModel.SelectedWindow = 0;
                        _viewModel.UpdateLineChart(false);
                        _viewModel.UpdateTitle();
                    });
                }
            );
        }

        /// <summary>
        /// The unselected look for period buttons is an unfilled white background with a white
        /// icon, unlike the grey used for phase buttons.
        /// </summary>
        void UnselectAllPeriodButtons()
        {
            MainThread.BeginInvokeOnMainThread(() =>
                {
                    DayButton.IconBackgroundColorFill = false;
                    DayButton.IconBackgroundColor = Color.White;
                    DayButton.IconColor = Color.White;

                    WeekButton.IconBackgroundColorFill = false;
                    WeekButton.IconBackgroundColor = Color.White;
                    WeekButton.IconColor = Color.White;

                    MonthButton.IconBackgroundColorFill = false;
                    MonthButton.IconBackgroundColor = Color.White;
                    MonthButton.IconColor = Color.White;

                    YearButton.IconBackgroundColorFill = false;
                    YearButton.IconBackgroundColor = Color.White;
                    YearButton.IconColor = Color.White;
                });
        }
        
        #endregion HighLevelMethods
    }
}
