/*
 * Holds the state for a wizard step that shows a scenario name, the chosen ambient with its title,
 * and a list of selected system functions, on top of the shared FirstPhaseModel sizing, whose
 * TitleText is hidden by this class's own.
 */
using System.Collections.Generic;
using Widgets.IconWidget.ViewModels;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public class FourthPhaseViewModel : FirstPhaseModel
    {
        private string _scenarioName;
        private string _titleText;
        private string _suggestionText;
        private string _elements;
        private AmbientViewModel _selectedAmbient;
        private string _selectedAmbientName;
        private List<SystemFunctionDataViewModel> _selection;
        public string ScenarioName
        {
            get => _scenarioName;
            set => SetProperty(ref _scenarioName, value);
        }

        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        public string SuggestionText
        {
            get => _suggestionText;
            set => SetProperty(ref _suggestionText, value);
        }

        public string Elements
        {
            get => _elements;
            set => SetProperty(ref _elements, value);
        }

        /// <summary>
        /// Stores the value first, then copies its Title into SelectedAmbientName; a null value is
        /// stored but then throws NullReferenceException on the Title read, leaving
        /// SelectedAmbientName unchanged.
        /// </summary>
        public AmbientViewModel SelectedAmbient
        {
            get => _selectedAmbient;
            set
            {
                SetProperty(ref _selectedAmbient, value);
                SelectedAmbientName = value.Title;
            }
        }

        public string SelectedAmbientName
        {
            get => _selectedAmbientName;
            set => SetProperty(ref _selectedAmbientName, value);
        }

        /// <summary>
        /// A plain List, so adding or removing items raises no collection notification; only
        /// assigning a new list through this property goes through SetProperty.
        /// </summary>
        public List<SystemFunctionDataViewModel> Selection
        {
            get => _selection;
            set => SetProperty(ref _selection, value);
        }
    }
}
