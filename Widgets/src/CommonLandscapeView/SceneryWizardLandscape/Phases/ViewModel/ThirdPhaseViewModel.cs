/*
 * View model for the third wizard phase, extending FirstPhaseModel with a title plus the size and
 * top offset of an entry, which SetSize derives from the available area.
 */
using ByMeLib;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public class ThirdPhaseViewModel : FirstPhaseModel
    {

        private double entryWidth;
        /// <summary>
        /// La larghezza del Entry.
        /// </summary>
        public double EntryWidth
        {
            get => entryWidth;
            set => SetProperty(ref entryWidth, value);
        }

        /// <summary>
        /// Il testo del titolo.
        /// </summary>
        private string _titleText;
        /// <summary>
        /// Il testo del titolo.
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        private double entryHeight;

        /// <summary>
        /// L'altezza del Entry.
        /// </summary>
        public double EntryHeight
        {
            get => entryHeight;
            set => SetProperty(ref entryHeight, value);
        }

        private double topMargin;

        public double TopMargin
        {
            get => topMargin;
            set => SetProperty(ref topMargin, value);
        }

        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            // After the base size is set, the entry takes 20% of the width and 7% of the height,
            // so 1280 by 800 gives 256 by 56.
            EntryWidth = 0.2 * width;
            EntryHeight = (0.07) * height;
            // There is no top offset on mobile devices; otherwise it is 15% of the height, e.g.
            // 120 for a height of 800.
            TopMargin = (UIMeasure.DeviceType == DeviceType.mobile ? 0 : 0.15) * height;
        }
    }
}
