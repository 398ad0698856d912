/*
 * Lets the user edit one day's programming on a pie-shaped gauge and hand the result back to the
 * caller. The constructor wires the given pie into a new view model, sets up the accept and close
 * commands and builds the title from the pie's days. Accept and close buttons are subscribed only
 * while the page is shown. Moving a knob copies the selected slice's start and end times into the
 * view model, and the plus and minus buttons shift those ends by a fixed step. Accepting raises
 * OnNewProgrammingConfirmed with the pie's time intervals, then removes and disposes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using ClimaGauge;
using Widgets.ClimaGauge;
using Widgets.ClimaGauge.AddSliceStrategy;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Constants;
using Command = Xamarin.Forms.Command;
using Page = Xamarin.Forms.Page;


namespace Widgets.CommonLandscapeView.Clima.Personalizza.Popups.Thermostats
{
    // ReSharper disable once RedundantExtendsListEntry
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditClimaDailyProgrammingPage : ByMeContentPage
    {
        /// <summary>
        /// Step passed to the gauge on each repeated tap of the interval buttons. Minus buttons
        /// pass +Delta and plus buttons pass -Delta.
        /// </summary>
        private const int Delta = 20;
        private EditProgrammingPageVm _viewModel;
        private readonly string _uid;
        private readonly TemperatureModality _modality;
        private readonly SliderButtonHandler _sliderButtonHandler;
        /// <summary>
        /// Receives the pie converted to time intervals when the user accepts. It is not raised on
        /// close.
        /// </summary>
        public event EventHandler<List<DayTimeIntervals>> OnNewProgrammingConfirmed;
        private readonly DayPie _pie;

        public EditClimaDailyProgrammingPage(string uid, DayPie pie, TemperatureModality modality)
        {
            InitializeComponent();
            _pie = pie;
            // Set before the view model is built, so the view model gets a pie that already uses
            // the clima slice rule.
            _pie.AddSliceStrategy = new ClimaSliceAddStrategy();
            _uid = uid;
            _modality = modality;
            // Must run before InitCmds and PopulateTitle, which both write to _viewModel.
            InitViewModel();
            InitCmds();
            PopulateTitle();
            NavigationPage.SetHasNavigationBar(this, false);
            _sliderButtonHandler = new SliderButtonHandler();
        }

        private void PopulateTitle()
        {
            // The days are grouped into runs of contiguous days, and the count is how many runs
            // span more than one day.
            var groupsOfContiguousDays = _pie.Days.GetGroupsOfContiguousDay();
            var contiguousDaysCount = groupsOfContiguousDays.FindAll(list => list.Count > 1).Count;

            var separator = $" {AppResources.And} ";
            var lastWithSeparator = true;
            var lastSeparator = AppResources.To;

            // With more than two runs, or more than one multi-day run, the list switches to ", "
            // between items and "-" inside runs. For example, two single days keep the " And "
            // separator, while three single days use commas.
            if (groupsOfContiguousDays.Count > 2 || contiguousDaysCount > 1)
            {
                separator = $", ";
                lastWithSeparator = false;
                lastSeparator = "-";
            }

            var title = AppResources.EditProgrammingTitle;
            var from = string.Empty;

            // Only a final run of three or more days gets the From prefix.
            if (groupsOfContiguousDays.LastOrDefault()?.Count > 2)
            {
                from = AppResources.From;
            }

            // The inner if alone forms this if's body. The title changes only when there is a
            // multi-day run, the days are not all weekdays and the first run has more than two
            // days, and then Of replaces From.
            if (contiguousDaysCount > 0 && !_pie.Days.ToList().AreAllWeekDays())
                if (groupsOfContiguousDays.FirstOrDefault()?.Count > 2)
                {
                    title = AppResources.EditProgrammingTitleContiguosDay;
                    from = AppResources.Of;
                }

            var dates = _pie.Days.GetFormattedDays(true, separator, lastWithSeparator, lastSeparator, from);

            // The same title and days text is stored twice, as colored pairs for the top bar and
            // as a FormattedString for MtsTitle.
            _viewModel.TopBarFormattedCenteredText = new List<ValueTuple<string, Color>>
            {
                (title, Color.White),
                (dates, UIHelper.Yellow)
            };

            var s = new FormattedString();
            s.Spans.Add(new Span
            {
                Text = title + " ",
                TextColor = Color.White
            });
            s.Spans.Add(new Span
            {
                Text = dates,
                TextColor = UIHelper.Yellow
            });

            _viewModel.MtsTitle = s;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps handlers from stacking up
            // when the page appears more than once.
            AcceptButton.Clicked += OnAcceptButtonClicked;
            CloseButton.Clicked += OnCloseButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AcceptButton.Clicked -= OnAcceptButtonClicked;
            CloseButton.Clicked -= OnCloseButtonClicked;
        }

        private void InitViewModel()
        {
            _viewModel = new EditProgrammingPageVm(_pie, _uid, _modality);
            BindingContext = _viewModel;
        }

        private void InitCmds()
        {
            // The event is raised before the page is removed, so subscribers see the pie's final
            // state.
            _viewModel.AcceptCommand = new Command(_ =>
            {
                OnNewProgrammingConfirmed?.Invoke(this, _pie.ToTimeIntervals());
                Navigation.RemovePage(this);
                Dispose();
            });

            _viewModel.CloseCommand = new Command(_ =>
            {
                Navigation.RemovePage(this);
                Dispose();
            });

            // The top-bar buttons run the same commands as the on-page buttons.
            _viewModel.LeftButtonTopBarTapped = _viewModel.CloseCommand;
            _viewModel.RightButtonTopBarTapped = _viewModel.AcceptCommand;
        }
        
        private void OnAcceptButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.AcceptCommand.Execute(null);
        }

        private void OnCloseButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.CloseCommand.Execute(null);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Early layout passes can report zero or negative sizes. The size is passed on only
            // once, while the view model reports it unset.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
                _viewModel.SetSize(width, height);
        }

        private void ProgrammingGauge_OnKnobMove(object sender, KnobArgs e)
        {
            var sliceInTime = e.Slice.SliceInTime;
            var startFormattedTime = sliceInTime.GetFormattedStartTime();
            var endFormattedTime = sliceInTime.GetFormattedEndTime();

            _viewModel.StartInterval = startFormattedTime;
            _viewModel.EndInterval = endFormattedTime;
            _viewModel.AllowModifications(true);
        }


        private void CircularButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            // The tapped button's icon background color becomes the color of the selected gauge
            // area.
            if (!(sender is CircularButton button)) return;

            var currentButtonColor = button.IconBackgroundColor;
            ProgrammingGauge.AssignColorToSelectedArea(currentButtonColor);
            _viewModel.ResetInterval();
            _viewModel.AllowModifications(false);
            _viewModel.AcceptButtonVisible = true;
        }

        private void ResetKnobButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            ProgrammingGauge.ResetState();
            _viewModel.ResetInterval();
            _viewModel.AllowModifications(false);
        }

        private void StartIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            // HandleTap receives the touch action with the gauge adjustment, so the handler
            // decides when and how often the step is applied.
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToFirstInterval(Delta));
        }

        private void StartIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToFirstInterval(-Delta));
        }

        private void EndIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToSecondInterval(Delta));
        }

        private void EndIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () => ProgrammingGauge.AddDeltaToSecondInterval(-Delta));
        }

        public override void Dispose()
        {
            _viewModel.TryDispose();
            _sliderButtonHandler.TryDispose();
        }
    }
}
