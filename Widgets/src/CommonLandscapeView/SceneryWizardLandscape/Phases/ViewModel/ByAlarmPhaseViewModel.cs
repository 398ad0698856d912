/*
 * Holds the state for a wizard step that shows two lists of selectable item controls, and defines
 * the two item types placed in them. The view model starts with both collections empty, so the
 * caller fills them, and SetSize sizes the list area from the available width. In both button
 * classes the Name, IsClicked, TextSize, AlreadyChecked and SceneryName setters raise
 * PropertyChanged on every assignment, whether or not the value changed. Each button is marked
 * AlreadyChecked when it is built with a non-empty scenery name. The first button type takes its
 * display name from the caller, while the second picks it from a command string.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    /// <summary>
    /// Its TitleText and SetSize hide the FirstPhaseModel members of the same name rather than
    /// overriding them, so code holding the object as FirstPhaseModel reads the base TitleText and
    /// runs the base SetSize.
    /// </summary>
    public class ByAlarmPhaseViewModel : FirstPhaseModel
    {
        /// <summary>
        /// Set only by SetSize, as a fixed share of the width passed to it.
        /// </summary>
        private double _listViewWidth;
        private string _titleText;
        private string _suggestionText;

        private ObservableCollection<IItemControl> _saiAreasActivatorButtons;
        private ObservableCollection<IItemControl> _saiEventsActivatorButtons;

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

        public ObservableCollection<IItemControl> SaiAreasActivatorButtons
        {
            get => _saiAreasActivatorButtons;
            set => SetProperty(ref _saiAreasActivatorButtons, value);
        }

        public ObservableCollection<IItemControl> SaiEventsActivatorButtons
        {
            get => _saiEventsActivatorButtons;
            set => SetProperty(ref _saiEventsActivatorButtons, value);
        }

        /// <summary>
        /// Both backing fields are assigned directly, so no change notification is raised during
        /// construction, and the collections are not null unless a caller later assigns null
        /// through the properties.
        /// </summary>
        public ByAlarmPhaseViewModel()
        {
            _saiAreasActivatorButtons = new ObservableCollection<IItemControl>();
            _saiEventsActivatorButtons = new ObservableCollection<IItemControl>();
        }

        /// <summary>
        /// base.SetSize applies the shared margins and font sizes first, then the list width is set
        /// to 48% of the width: width 1000 gives ListViewWidth 480.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            ListViewWidth = 0.48 * width;
        }
    }

    /// <summary>
    /// List item that carries a caller-supplied name, an integer activator id and a button type;
    /// PlantState is fixed at None and Clickable is always true.
    /// </summary>
    public class SaiActivatorControlButton : IItemControl, INotifyPropertyChanged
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

        /// <summary>
        /// Selection flag for the item; every assignment raises PropertyChanged, including one that
        /// repeats the current value.
        /// </summary>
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
        /// Derived once in the constructor from whether scenerySelectionName is non-empty;
        /// assigning SceneryName later does not update it, so the two must be set together to stay
        /// consistent.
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

        public SaiActivatorButtonType SaiActivatorButtonType { get; set; }

        /// <summary>
        /// The optional scenery name defaults to empty, which leaves AlreadyChecked false, and null
        /// gives false too. The setters raise PropertyChanged here, but no handler can be attached
        /// yet, so the null-conditional invoke does nothing.
        /// </summary>
        public SaiActivatorControlButton(string name, int activatorId, SaiActivatorButtonType buttonType,
            string scenerySelectionName = "")
        {
            Name = name;
            ActivatorId = activatorId;
            SaiActivatorButtonType = buttonType;
            AlreadyChecked = !string.IsNullOrEmpty(scenerySelectionName);
            SceneryName = scenerySelectionName;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call skips raising the event when no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Same shape as SaiActivatorControlButton but without an activator id or button type; it is
    /// identified by a command string, and its Name comes from a localized resource chosen by that
    /// string.
    /// </summary>
    public class SaiActivatorEventControlButton : IItemControl, INotifyPropertyChanged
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

        public string SaiActivatorCommand { get; set; }

        /// <summary>
        /// AlreadyChecked and SceneryName follow the same rule as in SaiActivatorControlButton.
        /// </summary>
        public SaiActivatorEventControlButton(string saiActivatorCommand,
            string scenerySelectionName = "")
        {
            AlreadyChecked = !string.IsNullOrEmpty(scenerySelectionName);
            SceneryName = scenerySelectionName;
            SaiActivatorCommand = saiActivatorCommand;

            // Exact, case-sensitive string match; a command not listed here, or null, matches no
            // case, so Name stays null and no PropertyChanged for Name is raised.
            switch (SaiActivatorCommand)
            {
                case "SFE_Cmd_AreaDis_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaDis;
                    break;

                case "SFE_Cmd_AreaOn_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaOn;
                    break;

                case "SFE_Cmd_AreaInt_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaInt;
                    break;

                case "SFE_Cmd_AreaPar_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaPar;
                    break;

                case "SFE_Cmd_AreaParA_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaParA;
                    break;

                case "SFE_Cmd_AreaParB_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaParB;
                    break;

                case "SFE_Cmd_AreaParC_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaParC;
                    break;

                case "SFE_Cmd_AreaParD_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaParD;
                    break;

                case "SFE_Cmd_AreaTotal_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaTot;
                    break;

                case "SFE_Cmd_AreaAlarm_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaAlarm;
                    break;

                case "SFE_Cmd_AreaAlarmMemory_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaMemoryAlarm;
                    break;

                case "SFE_Cmd_AreaAlarmMemoryReset_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaMemoryReset;
                    break;

                case "SFE_Cmd_AreaAlarmReset_ActiveScene":
                    Name = ByMeLib.Resx.AppResources.EventAreaAlarmReset;
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
