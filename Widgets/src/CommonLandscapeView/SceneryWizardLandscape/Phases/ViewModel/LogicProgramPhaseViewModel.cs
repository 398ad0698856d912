/*
 * Holds the state for a wizard step that lists one collection of item controls, and defines the
 * item type placed in it. The collection starts empty and is filled by the caller. Each
 * LogicProgramActivatorControlButton keeps a name, an activator id and a button type, and its
 * backing-field setters raise PropertyChanged on every assignment. At construction it turns a type
 * string into an ActivatorCommand string, once.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    /// <summary>
    /// Unlike the other derived phase view models with list widths, it declares no SetSize, so the
    /// FirstPhaseModel sizing applies unchanged; its TitleText hides the base one.
    /// </summary>
    public class LogicProgramPhaseViewModel : FirstPhaseModel
    {
        private string _titleText;
        private string _suggestionText;

        private ObservableCollection<IItemControl> _logicProgramTypeActivatorButtons;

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
        
        public ObservableCollection<IItemControl> LogicProgramTypeActivatorButtons
        {
            get => _logicProgramTypeActivatorButtons;
            set => SetProperty(ref _logicProgramTypeActivatorButtons, value);
        }

        public LogicProgramPhaseViewModel()
        {
            // Assigned to the field directly, so no change notification is raised while
            // constructing.
            _logicProgramTypeActivatorButtons = new ObservableCollection<IItemControl>();
        }
    }

    public class LogicProgramActivatorControlButton : IItemControl, INotifyPropertyChanged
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

        /// <summary>
        /// Set once in the constructor from whether scenerySelectionName is non-empty; later
        /// changes to SceneryName do not update it.
        /// </summary>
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
        
        /// <summary>
        /// Derived only in the constructor from ssType; nothing recomputes it afterwards, and it
        /// raises no change notification when reassigned.
        /// </summary>
        public string ActivatorCommand { get; set; }

        public LogicProgramActivatorButtonType LogicProgramActivatorButtonType { get; set; }

        /// <summary>
        /// scenerySelectionName has no default here, so every caller passes it; null or empty gives
        /// AlreadyChecked false.
        /// </summary>
        public LogicProgramActivatorControlButton(string name, int activatorId, LogicProgramActivatorButtonType type,
            string ssType,
            string scenerySelectionName)
        {
            Name = name;
            AlreadyChecked = !string.IsNullOrEmpty(scenerySelectionName);
            SceneryName = scenerySelectionName;
            this.ActivatorId = activatorId;
            this.LogicProgramActivatorButtonType = type;
            // Exact, case-sensitive match on three type strings, e.g. "SS_Automation_TimerWeekly"
            // gives "SFE_Cmd_TimerWeeklyActiveScene"; any other value, including null, sets
            // ActivatorCommand to an empty string rather than leaving it null.
            switch (ssType)
            {
                case "SS_Automation_TimerWeekly":
                    ActivatorCommand = "SFE_Cmd_TimerWeeklyActiveScene";
                    break;
                case "SS_Automation_TimerPeriodic":
                    ActivatorCommand = "SFE_Cmd_TimerPeriodicActiveScene";
                    break;
                case "SS_Automation_TimerAstronomic":
                    ActivatorCommand = "SFE_Cmd_TimerAstronomicActiveScene";
                    break;
                default:
                    ActivatorCommand = string.Empty;
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every backing-field setter calls this unconditionally, so repeated equal assignments
        /// still notify.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
