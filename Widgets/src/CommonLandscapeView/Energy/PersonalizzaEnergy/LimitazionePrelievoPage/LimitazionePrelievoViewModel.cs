/*
 * Holds a dragging flag, two Xamarin.Forms grid column widths and an icon size, each in a backing
 * field and assigned through the base class's SetProperty.
 */
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.LimitazionePrelievoPage
{
    class LimitazionePrelievoViewModel : BaseViewModel
    {
        private bool _isDragging;
        public bool IsDragging { get { return _isDragging; } set { SetProperty(ref _isDragging, value); } }

        private GridLength _firstColumn;
        /// <summary>
        /// A GridLength may be absolute, star or auto, so the two columns can split space by ratio.
        /// </summary>
        public GridLength FirstColumn { get { return _firstColumn; } set { SetProperty(ref _firstColumn, value); } }

        private GridLength _secondColumn;
        public GridLength SecondColumn { get { return _secondColumn; } set { SetProperty(ref _secondColumn, value); } }

        private float _iconDimension;
        public float IconDimension { get { return _iconDimension; } set { SetProperty(ref _iconDimension, value); } }

    }
}
