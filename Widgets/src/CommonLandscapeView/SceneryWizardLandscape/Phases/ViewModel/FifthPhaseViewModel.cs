/*
 * Holds the state for a wizard step that lists one collection of item controls, and defines the
 * item type placed in it. The collection starts empty, and SetSize derives the list width from the
 * available width after applying the shared base sizing. Each PhysicButtonControl keeps a
 * caller-supplied name, an integer activator id and a button type. Its Name, IsClicked, TextSize,
 * AlreadyChecked and SceneryName setters raise PropertyChanged on every assignment, and it is
 * marked AlreadyChecked when built with a non-empty scenery name.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    /// <summary>
    /// TitleText and SetSize hide the base members of the same name rather than overriding them, so
    /// code holding the object as FirstPhaseModel uses the base versions.
    /// </summary>
    public class FifthPhaseViewModel : FirstPhaseModel
    {
        private double _listViewWidth;
        private string _titleText;
        private string _suggestionText;
        private ObservableCollection<IItemControl> _physicButtons;

        public double ListViewWidth
        {
            get => _listViewWidth;
            set => SetProperty(ref _listViewWidth, value);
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
        
        public ObservableCollection<IItemControl> PhysicButtons
        {
            get => _physicButtons;
            set => SetProperty(ref _physicButtons, value);
        }

        public FifthPhaseViewModel()
        {
            // Assigned to the field directly, so construction raises no change notification.
            _physicButtons = new ObservableCollection<IItemControl>();
        }

        /// <summary>
        /// The base margins and font sizes are applied first; for width 800 the list width is then
        /// 0.48 × 800 = 384.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            ListViewWidth = 0.48 * width;
        }
    }

    public class PhysicButtonControl : IItemControl, INotifyPropertyChanged
    {
        public PlantState PlantState => PlantState.None;

        public bool Clickable => true;

        private string _name;
        
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private bool _isClicked;
        
        public bool IsClicked
        {
            get => _isClicked;
            set
            {
                _isClicked = value;
                OnPropertyChanged(nameof(IsClicked));
            }
        }

        private int _textSize;
        
        public int TextSize
        {
            get => _textSize;
            set
            {
                _textSize = value;
                OnPropertyChanged(nameof(TextSize));
            }
        }

        private bool _alreadyChecked;
        
        public bool AlreadyChecked
        {
            get => _alreadyChecked;
            set
            {
                _alreadyChecked = value;
                OnPropertyChanged(nameof(AlreadyChecked));
            }
        }

        private string _sceneryName;
        
        public string SceneryName
        {
            get => _sceneryName;
            set
            {
                _sceneryName = value;
                OnPropertyChanged(nameof(SceneryName));
            }
        }

        public int ActivatorId { get; set; }
        
        public PhysicButtonType PhysicButtonType { get; set; }

        /// <summary>
        /// AlreadyChecked is computed only here, from whether scenerySelectionName is non-empty
        /// (the empty default and null both give false); later SceneryName assignments leave it
        /// unchanged.
        /// </summary>
        public PhysicButtonControl(string name, int activatorId, PhysicButtonType buttonType,
            string scenerySelectionName = "")
        {
            Name = name;
            ActivatorId = activatorId;
            this.PhysicButtonType = buttonType;
            AlreadyChecked = !string.IsNullOrEmpty(scenerySelectionName);
            SceneryName = scenerySelectionName;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by each backing-field setter without comparing old and new values; ActivatorId
        /// and PhysicButtonType are auto-properties and raise nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
