/*
 * Holds star-sized grid lengths for a timer picker's vertical and horizontal rows and margins as
 * bindable properties, each with a default proportion and a setter routed through the base class's
 * SetProperty.
 */
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima
{
    class TimedManualDurationModel : BaseViewModel
    {
        #region Atributos
        /// <summary>
        /// Star units are relative shares: if these three lengths form consecutive rows, the picker
        /// row gets 2 of 4+2+4=10 shares, or 20% of the height.
        /// </summary>
        private GridLength _timerPickerTopMargin = new GridLength(4, GridUnitType.Star);
        private GridLength _timerPickerRow = new GridLength(2, GridUnitType.Star);
        private GridLength _timerPickerBottomMargin = new GridLength(4, GridUnitType.Star);
        /// <summary>
        /// Used as margin, row, margin across a width, 0.25+0.5+0.25 sums to 1, leaving the picker
        /// half the width.
        /// </summary>
        private GridLength _timerPickerHorizontalMargin = new GridLength(0.25, GridUnitType.Star);
        private GridLength _timerPickerHorizontalRow = new GridLength(0.5, GridUnitType.Star);



        public GridLength TimerPickerTopMargin
        {
            get => _timerPickerTopMargin;
            set => SetProperty(ref _timerPickerTopMargin, value);
        }

        public GridLength TimerPickerRow
        {
            get => _timerPickerRow;
            set => SetProperty(ref _timerPickerRow, value);
        }

        public GridLength TimerPickerBottomMargin
        {
            get => _timerPickerBottomMargin;
            set => SetProperty(ref _timerPickerBottomMargin, value);

        }

        public GridLength TimerPickerHorizontalMargin
        {
            get => _timerPickerHorizontalMargin;
            set => SetProperty(ref _timerPickerHorizontalMargin, value);

        }

        public GridLength TimerPickerHorizontalRow
        {
            get => _timerPickerHorizontalRow;
            set => SetProperty(ref _timerPickerHorizontalRow, value);
        }
        #endregion
    }
}
