/*
 * Base view model for the programming edit pages. It fixes the top bar configuration once, at
 * construction, and exposes grid row heights and label font sizes as bindable properties for
 * subclasses and their views. Every setter passes its backing field to SetProperty, and no value
 * is computed here.
 */
using Xamarin.Forms;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.Model
{
    public class BaseProgrammingViewModel : PageWithGridViewModel
    {
        private GridLength _gridHeightRowSpacing;
        private GridLength _gridHeightRowIcon;
        private GridLength gridHeightRowLabel;
        private int _labelFontSize;
        private int _labelBigFontSize;

        /// <summary>
        /// The constructor is protected, so only derived view models such as the detail editor can
        /// create it. The top bar mask and the two SVG image names are assigned after the base
        /// constructor runs with false.
        /// </summary>
        protected BaseProgrammingViewModel() : base(false)
        {
            TopBarVisibilityMask = "10001";
            TopBarSVGLeftImage = "SS_home_close";
            TopBarSVGRightImage = "SS_home_confirm";
        }

        public GridLength GridHeightRowSpacing
        {
            get { return _gridHeightRowSpacing; }
            set { this.SetProperty(ref _gridHeightRowSpacing, value); }
        }

        public GridLength GridHeightRowIcon
        {
            get { return _gridHeightRowIcon; }
            set { this.SetProperty(ref _gridHeightRowIcon, value); }
        }


        public GridLength GridHeightRowLabel
        {
            get { return gridHeightRowLabel; }
            set { this.SetProperty(ref gridHeightRowLabel, value); }
        }

        public int LabelFontSize
        {
            get { return _labelFontSize; }
            set { this.SetProperty(ref _labelFontSize, value); }
        }

        public int LabelBigFontSize
        {
            get { return _labelBigFontSize; }
            set { this.SetProperty(ref _labelBigFontSize, value); }
        }
    }
}
