/*
 * Base page for editing a weekly schedule as a grid of day pie gauges, with the concrete pages
 * supplying accept and gauge-click behaviour. Subclasses must set Type and WeeklyProgramming
 * before calling PopulateGrid. PopulateGrid builds one DayPie per day, can merge pies whose
 * ToString results match, and lays out one gauge per pie. Dropping one gauge onto another copies
 * the source day's intervals onto every day of the target pie, writes them into
 * WeeklyProgramming.Programming and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.ClimaGauge;
using Widgets.CustomButton;
using Widgets.DragAndDropElements;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grid = Xamarin.Forms.Grid;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class PieProgramming : ByMeContentPage
    {
        /// <summary>
        /// Rebuilt on every PopulateGrid; the list order sets each gauge's grid cell.
        /// </summary>
        protected readonly List<DayPie> Pies;
        /// <summary>
        /// Its Programming list is edited in place by Clone and UpdateProgramming, so changes show
        /// before accept.
        /// </summary>
        protected IProgrammable WeeklyProgramming;
        /// <summary>
        /// Passed to every DayPie that InitPies creates.
        /// </summary>
        protected ProgrammingType Type { get; set; }
        /// <summary>
        /// Reset to false on each OnAppearing; this class never sets it to true.
        /// </summary>
        protected bool TransitioningToNextPage;
        private readonly bool _isMobile;
        private PageWithGridViewModel _model;

        public enum ProgrammingType
        {
            LogicPrograms,
            Clima,
            Generic
        }

        protected PieProgramming()
        {
            InitializeComponent();
            // Read before InitMobileView and later by PopulateGrid, where it picks 3 or 4 gauges
            // per row.
            _isMobile = UIMeasure.DeviceType == DeviceType.mobile;
            InitViewModel();
            NavigationPage.SetHasNavigationBar(this, false);
            Pies = new List<DayPie>();
            if (_isMobile)
            {
                InitMobileView();
            }
        }

        private void InitMobileView()
        {
            // On mobile a star row is added and the first column dropped, and the button group
            // moves to row 3, column 5.
            Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Grid.ColumnDefinitions.RemoveAt(0);
            Grid.SetRow(groupButtonGrid, 3);
            Grid.SetColumn(groupButtonGrid, 5);
            // The three button rows split the height 0.35 / 0.30 / 0.35.
            groupButtonGrid.RowDefinitions[0].Height = new GridLength(0.35, GridUnitType.Star);
            groupButtonGrid.RowDefinitions[1].Height = new GridLength(0.30, GridUnitType.Star);
            groupButtonGrid.RowDefinitions[2].Height = new GridLength(0.35, GridUnitType.Star);
        }

        protected void PopulateTitle(string name)
        {
            UIHelper.PopulateFormattedString(TitleFormattedString, AppResources.EditProgrammingSeasonalTitle, Color.White);
            UIHelper.PopulateFormattedString(TitleFormattedString, name, UIHelper.Yellow);
            // The same title is also handed to the view model's top bar as text and colour pairs.
            _model.TopBarFormattedCenteredText = new List<(string, Color)>
            {
                (AppResources.EditProgrammingSeasonalTitle, Color.White),
                (name, UIHelper.Yellow)
            };
        }

        protected void PopulateSubtitle(string name, string text)
        {
            UIHelper.PopulateFormattedString(SubTitleFormattedString, name, UIHelper.Yellow);
            UIHelper.PopulateFormattedString(SubTitleFormattedString, text, Color.White, false);
        }

        private void InitViewModel()
        {
            // The top bar buttons call the same handlers as the page's Close and Accept buttons,
            // passing null event args.
            _model = new PageWithGridViewModel(true)
            {
                TopBarVisibilityMask = "10001",
                TopBarSVGLeftImage = "SS_home_close",
                TopBarSVGRightImage = "SS_home_confirm",
                LeftButtonTopBarTapped = new Command(() => OnCloseClicked(this, null)),
                RightButtonTopBarTapped = new Command(() => OnAcceptClicked(this, null))
            };
            BindingContext = _model;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Size is pushed to the view model only once, on the first call where both dimensions
            // are positive.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height);
            }
        }

        private void GroupByProgramming()
        {
            // Pies whose ToString results are equal fall into one group, and the first pie of each
            // group collects the first day of every member.
            List<IGrouping<string, DayPie>> groups = Pies.GroupBy(x => x.ToString()).ToList();
            // With no pies the list is left as it is, not cleared.
            if (groups.Count == 0) return;
            Pies.Clear();
            foreach (IGrouping<string, DayPie> grouping in groups)
            {
                DayPie pie = grouping.FirstOrDefault();
                foreach (DayPie day in grouping)
                {
                    DayOfTheWeek d = day.GetListOfDay().FirstOrDefault();
                    pie?.AddDay(d);
                }

                Pies.Add(pie);
            }
        }

        protected void PopulateGrid()
        {
            DisposeGauges();
            InitPies();
            if (Grouping.IsActive)
            {
                GroupByProgramming();
            }

            // Cells fill row by row. On mobile, index 7 gives row 2, column 1; on other devices,
            // index 5 gives row 1, column 1.
            int divideBy = _isMobile ? 3 : 4;
            for (int i = 0; i < Pies.Count; i++)
            {
                DayPie pie = Pies[i];
                string title = pie.GetFormattedDays();
                ProgrammingGauge gauge = new ProgrammingGauge(false, pie)
                {
                    Title = title
                };
                // Each gauge reports drops to OnGaugeDropped and taps to the subclass's
                // OnGaugeClicked.
                gauge.AttachEvents(title, OnGaugeDropped, OnGaugeClicked);
                int row = i / divideBy;
                int column = i % divideBy;
                Grid.Children.Add(gauge, column, row);
            }
        }

        private void InitPies()
        {
            Pies.Clear();
            // One pie per DayOfTheWeek value, in enum declaration order, each loaded with that
            // day's programming.
            foreach (DayOfTheWeek day in Enum.GetValues(typeof(DayOfTheWeek)).Cast<DayOfTheWeek>())
            {
                DayPie pie = new DayPie(Type);
                pie.AddDay(day);
                pie.SetProgramming(WeeklyProgramming, day);
                Pies.Add(pie);
            }
        }

        /// <summary>
        /// Removes old gauges objects and EventHandlers so the memory in not taken by old stuff
        /// </summary>
        private void DisposeGauges()
        {
            // Gesture recognizers are cleared before the children are removed, so old gauges hold
            // no handlers.
            foreach (View v in Grid.Children)
            {
                v.GestureRecognizers.Clear();
            }

            Grid.Children.Clear();
        }

        protected override void OnAppearing()
        {
            // Subscribed here and removed in OnDisappearing, so repeated appearances don't stack
            // handlers.
            CloseButton.Clicked += OnCloseClicked;
            AcceptButton.Clicked += OnAcceptClicked;
            TransitioningToNextPage = false;
        }

        protected override void OnDisappearing()
        {
            CloseButton.Clicked -= OnCloseClicked;
            AcceptButton.Clicked -= OnAcceptClicked;
        }

        /// <summary>
        /// Close button logic
        /// </summary>
        private void OnCloseClicked(object sender, EventArgsButtonClicked e)
        {
            Navigation.RemovePage(this);
        }

        protected abstract void OnAcceptClicked(object sender, EventArgsButtonClicked e);

        protected abstract void OnGaugeClicked(object sender, EventArgs e);

        private void OnGaugeDropped(object sender, EventArgsDragAndDrop e)
        {
            Clone(sender, e);
        }

        private void Clone(object sender, EventArgsDragAndDrop e)
        {
            // Drops reported by anything other than a DraggableContentView are ignored.
            if (!(sender is DraggableContentView dest)) return;

            DayPie from, to;
            // On iOS the roles are read the other way round: the event's Id names the target and
            // the sender names the source.
            if (DeviceInfoMobile.IsIOS)
            {
                to = Pies.Find(x => x.Id.Equals(e.Id));
                from = Pies.Find(x => x.Id.Equals(dest.Id));
            }
            else
            {
                from = Pies.Find(x => x.Id.Equals(e.Id));
                to = Pies.Find(x => x.Id.Equals(dest.Id));
            }

            // A missing source or a drop onto the same pie copies nothing, but the grid is still
            // rebuilt.
            if (from != null && !from.Equals(to))
            {
                // Only the source pie's first day is read as the template.
                DayOfTheWeek sourceDay = from.Days.FirstOrDefault();
                DayTimeIntervals copyingIntervals = WeeklyProgramming.Programming.Find(x => x.Day.Equals(sourceDay));
                IList<DayOfTheWeek> destDays = to?.Days;

                if (destDays != null)
                {
                    // All old entries for the target days are removed first, then one new entry is
                    // added per target day. If the source day has no entry, each target day gets
                    // an empty interval list.
                    WeeklyProgramming.Programming.RemoveAll(x => destDays.Contains(x.Day));
                    foreach (DayOfTheWeek day in destDays)
                    {
                        var dt = new DayTimeIntervals
                        {
                            Day = day,
                            Intervals = copyingIntervals?.Intervals ?? new List<TimeInterval>()
                        };
                        WeeklyProgramming.Programming.Add(dt);
                    }
                }
            }

            // Rebuilding recreates pies from the edited programming, so the gauges show the copy.
            PopulateGrid();
        }

        /// <summary>
        /// Group the day button logic
        /// </summary>
        private void OnGroupByProgrammingClicked(object sender, EventArgsButtonClicked e)
        {
            if (!(sender is CircularButton button)) return;
            // Toggles the pressed state and then redraws.
            button.IsActive = !button.IsActive;
            PopulateGrid();
        }

        /// <summary>
        /// Replaces, in place, each entry whose Day matches an entry of prog. Days absent from
        /// Programming are not added, and if prog lists a day twice the later entry wins.
        /// </summary>
        protected void UpdateProgramming(List<DayTimeIntervals> prog)
        {
            foreach (DayTimeIntervals dt in prog)
            {
                for (int i = 0; i < WeeklyProgramming.Programming.Count; i++)
                {
                    DayTimeIntervals day = WeeklyProgramming.Programming[i];
                    if (dt.Day.Equals(day.Day))
                    {
                        WeeklyProgramming.Programming[i] = dt;
                    }
                }
            }
        }
    }
}
