/*
 * A page for editing a day's logic-program schedule on a circular gauge. The constructor assigns
 * the pie, then builds the view model (which reads that pie), then the title (which writes to the
 * view model), and finally rearranges the layout on mobile. Moving a knob shows the slice's start
 * and end times, and the step buttons shift them by Delta. Tapping a colour button paints the
 * selected area; the change is rolled back if too many active slices result, and a warning popup
 * closes after five seconds. Accept raises OnPageClosed with the pie's intervals, and both Accept
 * and Close remove the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using ByMeLib;
using Widgets.CustomButton;
using Widgets.PopUps;
using Widgets.SimpleSlider;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.ClimaGauge;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.Model;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms
{
    public partial class EditDailyLpProgramming : ByMeContentPage
    {
        /// <summary>
        /// Used in two ways: as the step passed to the gauge's interval adjustments, and as the
        /// active-slice limit for program types other than Periodic.
        /// </summary>
        private const int Delta = 10;

        /// <summary>
        /// Evaluated once per page instance and reused by the constructor, InitViewModel and
        /// InitMobileView.
        /// </summary>
        private readonly bool _isMobile = UIMeasure.DeviceType == DeviceType.mobile;

        private EditDetailProgrammingViewModel _viewModel;

        private readonly SliderButtonHandler _sliderButtonHandler;
        private readonly LogicProgramType _type;

        /// <summary>
        /// Raised only by AcceptCommand, and only when the gauge's pie is a DayPie; Close never
        /// raises it.
        /// </summary>
        public event EventHandler<List<DayTimeIntervals>> OnPageClosed;

        #region : Ctor 

        public EditDailyLpProgramming(Pie pie, LogicProgramType type)
        {
            InitializeComponent();

            ProgrammingGauge.Pie = pie;
            // Must follow the pie assignment because the view model is built from
            // ProgrammingGauge.Pie, and must precede PopulateTitle and InitMobileView, which both
            // write to _viewModel.
            InitViewModel();
            PopulateTitle();
            _sliderButtonHandler = new SliderButtonHandler();
            _type = type;
            NavigationPage.SetHasNavigationBar(this, false);

            if (_isMobile)
                InitMobileView();
        }

        private void InitMobileView()
        {
            // Removing index 1 twice drops the original second and third column definitions,
            // because the third shifts into index 1 after the first removal; the grid needs at
            // least three columns.
            grdContainer.ColumnDefinitions.RemoveAt(1);
            grdContainer.ColumnDefinitions.RemoveAt(1);

            Grid.SetRowSpan(gaugeGrid, 2);
            Grid.SetColumnSpan(gaugeGrid, 3);

            Grid.SetRow(gridRight, 3);
            Grid.SetColumn(gridRight, 1);
            Grid.SetRowSpan(gridRight, 2);
            Grid.SetColumnSpan(gridRight, 3);
            Grid.SetColumn(StartIntervalGrid, 0);
            Grid.SetColumnSpan(StartIntervalGrid, 3);
            StartIntervalGrid.HorizontalOptions = LayoutOptions.Center;
            Grid.SetColumn(EndIntervalGrid, 0);
            Grid.SetColumnSpan(EndIntervalGrid, 3);
            EndIntervalGrid.HorizontalOptions = LayoutOptions.Center;
            // A SetOn or SetOff label of 12 or more characters switches the view model to its
            // long-text mode, for example a label of exactly 12 characters.
            if (AppResources.SetOn.Length >= 12 || AppResources.SetOff.Length >= 12)
            {
                _viewModel.ShortText = false;
                _viewModel.LongText = true;
            }
        }

        private void InitViewModel()
        {
            _viewModel = new EditDetailProgrammingViewModel(ProgrammingGauge.Pie)
            {
                LabelFontSize = _isMobile ? (int)UIMeasure.SmallFontSize_Default : (int)UIMeasure.MediumFontSize_Default,
                LabelBigFontSize = _isMobile ? 25 : 35,
                GridHeightRowSpacing = new GridLength(10, GridUnitType.Star),
                GridHeightRowIcon = new GridLength(50, GridUnitType.Star),
                GridHeightRowLabel = new GridLength(40, GridUnitType.Star),
                AcceptCommand = new Command(_ =>
                {
                    // For a pie that is not a DayPie, the page still closes but no intervals are
                    // reported.
                    var dayPie = ProgrammingGauge.Pie as DayPie;
                    if (dayPie != null)
                        OnPageClosed?.Invoke(this, dayPie.ToTimeIntervals());

                    Navigation.RemovePage(this);
                }),
                CloseCommand = new Command(_ => { Navigation.RemovePage(this); }),
            };

            // The top-bar buttons reuse the same commands, so they behave exactly like the page's
            // Accept and Close buttons.
            _viewModel.LeftButtonTopBarTapped = _viewModel.CloseCommand;
            _viewModel.RightButtonTopBarTapped = _viewModel.AcceptCommand;

            BindingContext = _viewModel;
        }

        private void PopulateTitle()
        {
            if (ProgrammingGauge.Pie is DayPie dayPie) //Evito nullreference
            {
                var days = dayPie.GetListOfDay();
                var groups = days.GetGroupsOfContiguousDay();
                // Counts the runs of contiguous days that hold more than one day.
                var howManyContiguousLists = groups.FindAll(list => list.Count > 1).Count;

                //Defaults
                var listSeparator = $" {AppResources.And} ";
                var smartSeparator = true;
                var interval = AppResources.To;

                // For example, three separate groups, or two multi-day runs, switch the title to
                // comma separators with "-" for ranges instead of "and" and the localized "to".
                if (groups.Count > 2 || howManyContiguousLists > 1) //Se ci sono piu giorni distinti uso la virgola
                {
                    listSeparator = ", ";
                    smartSeparator = false;
                    interval = "-";
                }

                var leftString = AppResources.EditProgrammingTitle;
                var fromString = string.Empty;

                // The From prefix is used only when the last group spans more than two days.
                if (groups.LastOrDefault()?.Count > 2)
                    fromString = AppResources.From;

                if (howManyContiguousLists > 0 && !days.ToList().AreAllWeekDays())
                {
                    // The contiguous-day title and the Of prefix replace the defaults only when a
                    // multi-day run exists, the days are not all weekdays, and the first group
                    // spans more than two days.
                    if (groups.FirstOrDefault()?.Count > 2)//Se il contiguo è agli estremi
                    {
                        leftString = AppResources.EditProgrammingTitleContiguosDay;
                        fromString = AppResources.Of;
                    }
                }

                // Both parts are appended to TitleFormattedString, and the same pair is also
                // stored for the top bar below.
                UIHelper.PopulateFormattedString(TitleFormattedString, leftString, Color.White, true);

                var rightString = days.GetFormattedDays(true,
                    listSeparator,
                    smartSeparator,
                    interval,
                    fromString);
                UIHelper.PopulateFormattedString(TitleFormattedString, rightString, UIHelper.Yellow, true);

                _viewModel.TopBarFormattedCenteredText =
                    new List<(string FormattedText, Color Color)>()
                    {
                        (leftString, Color.White),
                        (rightString, UIHelper.Yellow),
                    };
            }
        }

        #endregion


        #region : Handlers 

        /// <summary>
        /// Routes the custom buttons' clicks through the view-model commands so that every close
        /// path shares one implementation.
        /// </summary>
        private void OnAcceptButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.AcceptCommand.Execute(null);
        }

        private void OnCloseButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.CloseCommand.Execute(null);
        }

        #endregion


        #region : LifeCycle 

        protected override void OnAppearing()
        {
            // Handlers are attached here and detached in OnDisappearing, so repeated appearances
            // do not add duplicate subscriptions.
            AcceptButton.Clicked += OnAcceptButtonClicked;
            CloseButton.Clicked += OnCloseButtonClicked;
        }

        protected override void OnDisappearing()
        {
            AcceptButton.Clicked -= OnAcceptButtonClicked;
            CloseButton.Clicked -= OnCloseButtonClicked;

            _sliderButtonHandler.TryDispose();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The size is pushed to the view model only once, on the first allocation with
            // positive dimensions.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
            }
        }

        #endregion


        #region : Gestures and Taps 

        private void ProgrammingGauge_OnKnobMoves(object sender, global::ClimaGauge.KnobArgs e)
        {
            var sliceInTime = e.Slice.SliceInTime;
            var startInterval = sliceInTime.GetFormattedStartTime();
            var endInterval = sliceInTime.GetFormattedEndTime();
            _viewModel.StartInterval = startInterval;
            _viewModel.EndInterval = endInterval;
            // A knob drag enables the interval controls; a colour tap or a reset disables them
            // again.
            _viewModel.AllowModifications(true);
        }

        private void CircularButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            if (!(sender is CircularButton circularButton))
                return;

            //Effettuo backup
            var pie = (List<Slice>)ProgrammingGauge.Pie.Clone();

            ProgrammingGauge.AssignColorToSelectedArea(circularButton.IconBackgroundColor);

            // With a Periodic program and three active slices after the assignment, the count
            // exceeds 2, so the alert is shown and the backup is restored.
            var maxSliceAllowed = _type == LogicProgramType.Periodic ? 2 : Delta;

            if (ProgrammingGauge.Pie.Count(x => x.IsActive) > maxSliceAllowed)
            {
                ShowAlert();

                //Effettuo rollback
                ProgrammingGauge.Pie.Slices = pie;
            }

            // These runs whether or not a rollback happened, so the Accept button becomes visible
            // after any colour tap.
            _viewModel.ResetInterval();
            _viewModel.AllowModifications(false);
            _viewModel.AcceptButtonVisible = true;
        }

        private void ShowAlert()
        {
            // The popup has only a close action, wired to CloseConfirmationPopup, so a manual
            // close and the timer share the same removal path.
            var alert = new ConfirmationPopUp(
                new Command(CloseConfirmationPopup),
                null,
                false)
            {
                AcceptButtonVisible = false,
                IsCloseButtonVisible = true,
                IsAutoClosingEnabled = false,
                IsBlurredBackground = true,
                PopUpTitle = AppResources.WarningString,
                PopUpText = _type == LogicProgramType.Periodic
                    ? (FormattedString)AppResources.PeriodicSliceLimitReached
                    : AppResources.WeeklySliceLimitReached
            };

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.Navigation.TryPushAsync(alert);
            });
            // Starts the five-second timer right after the push is queued, without waiting for it.
            AutoClosePopup();
        }

        private void CloseConfirmationPopup(object obj)
        {
            // The flag ensures that only the first of a manual close and the timer removes a
            // popup; AutoClosePopup resets it for each new alert.
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Removes the first ConfirmationPopUp found in the main page's navigation
                    // stack.
                    var page = Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p =>
                        p.GetType() == typeof(ConfirmationPopUp));
                    if (page != null)
                        Application.Current.MainPage.Navigation.RemovePage(page);
                });
            }
        }

        private IDisposable _triggerAutoClosingDisposable;
        private bool _isCloseButtonAlreadyClicked;

        private void AutoClosePopup()
        {
            // Any earlier timer is disposed first, so a second alert does not leave a stale timer
            // running.
            _triggerAutoClosingDisposable.TryDispose();
            _isCloseButtonAlreadyClicked = false;

            void TriggerAutoClosingAction()
            {
                CloseConfirmationPopup(null);
                _triggerAutoClosingDisposable.TryDispose();
            }

            // The timer emits once after five seconds; the callback runs the close on a pool task,
            // and the removal itself is then posted to the main thread.
            var timerObservable = Observable.Timer(TimeSpan.FromSeconds(5));

            _triggerAutoClosingDisposable = timerObservable.Subscribe(_ =>
            {
                System.Threading.Tasks.Task.Run(TriggerAutoClosingAction);
            });
        }

        private void ResetKnobButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            // Clears the gauge selection and the displayed interval, and disables the interval
            // controls.
            ProgrammingGauge.ResetState();
            _viewModel.ResetInterval();
            _viewModel.AllowModifications(false);
        }

        private void StartIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            // The handler receives the touch action together with the step action; the minus
            // button passes a positive Delta to the gauge and the plus button a negative one.
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToFirstInterval(Delta), true);
        }

        private void StartIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToFirstInterval(-Delta), true);
        }

        private void EndIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            // This pair mirrors the start-interval buttons but acts on the second interval, with
            // the same sign convention.
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToSecondInterval(Delta), true);
        }

        private void EndIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToSecondInterval(-Delta), true);
        }

        #endregion
    }
}
