/*
 * Exposes one cell width for a light-options collection list, kept in a private field and written
 * through the base SetProperty helper.
 */
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel
{
    public class AssociateLightOptionsViewModel : BaseViewModel
    {
        private double _collectionListCellWidth;

        public double CollectionListCellWidth
        {
            get => _collectionListCellWidth;
            set
            {
                SetProperty(ref _collectionListCellWidth, value);
            }
        }
        /// <summary>
        /// The width starts at 0 until a value is assigned.
        /// </summary>
        public AssociateLightOptionsViewModel() { }
    }
}
