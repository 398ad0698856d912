/*
 * Holds the width, height and visibility of a spinner for a page to bind to, with each setter
 * assigning its field through the inherited SetProperty.
 */
namespace Widgets.ViewModels {
    public class PageWithSpinnerViewModel : BaseViewModel {
        private double _spinnerWidth;

        private double _spinnerHeight;

        private bool _spinnerVisibility;

        public double SpinnerWidth {
            get => _spinnerWidth;
            set => SetProperty(ref _spinnerWidth, value);
        }

        public double SpinnerHeight {
            get => _spinnerHeight;
            set => SetProperty(ref _spinnerHeight, value);
        }

        public bool SpinnerVisibility {
            get => _spinnerVisibility;
            set => SetProperty(ref _spinnerVisibility, value);
        }
    }
}
