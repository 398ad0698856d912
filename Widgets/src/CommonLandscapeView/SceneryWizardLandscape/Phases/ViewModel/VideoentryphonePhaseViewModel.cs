using static ByMeLib.Constants;
using System.Collections.ObjectModel;
using Widgets.CustomListView;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{

    /// <summary>
    /// This step lists the door-entry commands that can start a scene.
    /// </summary>
    public class VideoentryphonePhaseViewModel : FirstPhaseModel
    {
        /// <summary>
        /// La larghezza della ListView degli activator.
        /// </summary>
        private double _listViewWidth;
        /// <summary>
        /// La larghezza della ListView degli activator.
        /// </summary>
        public double ListViewWidth
        {
            get => _listViewWidth;
            set => SetProperty(ref _listViewWidth, value);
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

        /// <summary>
        /// Il testo dell'aiuto.
        /// </summary>
        private string _suggestionText;
        /// <summary>
        /// Il testo dell'aiuto.
        /// </summary>
        public string SuggestionText
        {
            get => _suggestionText;
            set => SetProperty(ref _suggestionText, value);
        }

        private ObservableCollection<IItemControl> _videoentryphoneActivatorButtons;
        /// <summary>
        /// L'observablecollection con gli elementi coinvolti per il profilo di Videocitofonia.
        /// </summary>
        public ObservableCollection<IItemControl> VideoentryphoneActivatorButtons
        {
            get => _videoentryphoneActivatorButtons;
            set => SetProperty(ref _videoentryphoneActivatorButtons, value);
        }

        /// <summary>
        /// Il costruttore.
        /// </summary>
        public VideoentryphonePhaseViewModel()
        {
            // The field is set directly, so no change notification is raised during construction.
            // The list starts empty rather than null, so items can be added straight away.
            _videoentryphoneActivatorButtons = new ObservableCollection<IItemControl>();
        }

        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            // The list takes 48% of the width. For example, a width of 1000 gives 480.
            ListViewWidth = 0.48 * width;
        }


    }
}
