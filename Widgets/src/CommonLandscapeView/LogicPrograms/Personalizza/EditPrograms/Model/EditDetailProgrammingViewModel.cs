/*
 * View model for editing one program detail around a Pie. The constructor stores the pie, shows
 * the placeholder interval and locks editing. Callers then switch editing on or off with
 * AllowModifications and clear the chosen interval with ResetInterval. The view binds to the
 * resulting interval strings, opacity and button flags.
 */
using System.Collections.Generic;
using Widgets.ClimaGauge;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.Model
{
    public class EditDetailProgrammingViewModel : BaseProgrammingViewModel
    {
        private string[] setPoint;
        private const string NoIntervalSelected = "-";
        private const double NoOpacity = 1d;
        private const double DefaultOpacity = 0.5;
        private List<DayPie> _dayPies;
        private string _startInterval;
        private string _endInterval;
        private IEnumerable<string> _temperatures;
        private double _rightSideOpacity;
        private bool _cancelButtonVisibility;
        private Pie _pie;
        private bool _acceptButtonVisible;
        private bool _longText;
        private bool _shortText = true;

        public EditDetailProgrammingViewModel(Pie pie)
        {
            Pie = pie;
            ResetInterval();
            AllowModifications(false);
        }

        /// <summary>
        /// Both ends go back to the "-" placeholder, which is the same state the constructor sets
        /// up before any interval is chosen.
        /// </summary>
        internal void ResetInterval()
        {
            StartInterval = NoIntervalSelected;
            EndInterval = NoIntervalSelected;
        }

        /// <summary>
        /// One flag drives two properties: true gives opacity 1 and shows the cancel button, while
        /// false dims the right side to 0.5 and hides the button.
        /// </summary>
        internal void AllowModifications(bool trueOrFalse)
        {
            RightSideOpacity = trueOrFalse ? NoOpacity : DefaultOpacity;
            CancelButtonVisibility = trueOrFalse;
        }

        public string StartInterval
        {
            get { return _startInterval; }
            set { this.SetProperty(ref _startInterval, value); }
        }

        public string EndInterval
        {
            get { return _endInterval; }
            set { this.SetProperty(ref _endInterval, value); }
        }

        public IEnumerable<string> Temperatures
        {
            get { return _temperatures; }
            set { this.SetProperty(ref _temperatures, value); }
        }

        public double RightSideOpacity
        {
            get { return _rightSideOpacity; }
            set { this.SetProperty(ref _rightSideOpacity, value); }
        }

        public bool CancelButtonVisibility
        {
            get { return _cancelButtonVisibility; }
            set { this.SetProperty(ref _cancelButtonVisibility, value); }
        }

        public Pie Pie
        {
            get { return _pie; }
            set { this.SetProperty(ref _pie, value); }
        }

        /// <summary>
        /// The getter ANDs the stored flag with the inherited IsMts, so setting this to true still
        /// reads false whenever IsMts is false.
        /// </summary>
        public bool AcceptButtonVisible
        {
            get { return IsMts && _acceptButtonVisible; }
            set { this.SetProperty(ref _acceptButtonVisible, value); }
        }

        /// <summary>
        /// ShortText starts true while LongText starts false. The two are set independently, so
        /// nothing here keeps them opposite.
        /// </summary>
        public bool ShortText
        {
            get { return _shortText; }
            set { this.SetProperty(ref _shortText, value); }
        }

        public bool LongText
        {
            get { return _longText; }
            set { this.SetProperty(ref _longText, value); }
        }
    }
}
