/*
 * Carries the spinner size and three separate visibility flags for a page shown while a weekly
 * program is being sent, each kept in a private field and written through the inherited
 * SetProperty helper.
 */
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Irrigation.AnimationPages
{
    class SendingWeeklyProgrammingPageVm : PageWithGridViewModel
    {
        private double _spinnerWidth;
        private double _spinnerHeight;

        /// <summary>
        /// The three flags are independent: nothing here keeps exactly one spinner visible, so
        /// callers must set each flag themselves.
        /// </summary>
        private bool _startSpinnerVisibility;
        private bool _middleSpinnerVisibility;
        private bool _endSpinnerVisibility;

        public double SpinnerWidth
        {
            get => _spinnerWidth;
            set
            {
                SetProperty(ref _spinnerWidth, value);
            }
        }

        public double SpinnerHeight
        {
            get => _spinnerHeight;
            set
            {
                SetProperty(ref _spinnerHeight, value);
            }
        }

        public bool StartSpinnerVisibility
        {
            get => _startSpinnerVisibility;
            set
            {
                SetProperty(ref _startSpinnerVisibility, value);
            }
        }

        public bool MiddleSpinnerVisibility
        {
            get => _middleSpinnerVisibility;
            set
            {
                SetProperty(ref _middleSpinnerVisibility, value);
            }
        }

        public bool EndSpinnerVisibility
        {
            get => _endSpinnerVisibility;
            set
            {
                SetProperty(ref _endSpinnerVisibility, value);
            }
        }

        /// <summary>
        /// Passes isDescription: false to the grid page base; the flags start false and both sizes
        /// start at 0 until they are set.
        /// </summary>
        public SendingWeeklyProgrammingPageVm() : base(isDescription: false)
        {
        }
    }
}
