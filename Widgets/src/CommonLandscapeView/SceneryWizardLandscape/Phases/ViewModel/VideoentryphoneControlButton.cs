using System.ComponentModel;
using ByMeLib.Resx;
using Widgets.CustomListView;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    /// <summary>
    /// This is one row of the door-entry command list. Its plant state is always None and it is
    /// always clickable.
    /// </summary>
    public class VideoentryphoneControlButton : IItemControl, INotifyPropertyChanged
    {
        public PlantState PlantState => PlantState.None;

        public bool Clickable => true;
        
        /// <summary>
        /// Il nome dell'attivatore.
        /// </summary>
        private string _name;
        /// <summary>
        /// Il nome dell'attivatore.
        /// </summary>
        public string Name
        {
            get => _name;
            // This setter, like the others in this class, raises PropertyChanged even when the
            // value does not change.
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Booleano che determina se il check è mostrato o no.
        /// </summary>
        private bool _isClicked;
        /// <summary>
        /// Booleano che determina se il check è mostrato o no.
        /// </summary>
        public bool IsClicked
        {
            get => _isClicked;
            set
            {
                _isClicked = value;
                OnPropertyChanged(nameof(IsClicked));
            }
        }

        /// <summary>
        /// La dimensione del testo.
        /// </summary>
        private int _textSize;
        /// <summary>
        /// La dimensione del testo.
        /// </summary>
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
        /// Booleano se lo scenario selezionato è già associato.
        /// </summary>
        private bool _alreadyChecked;
        /// <summary>
        /// Booleano se lo scenario selezionato è già associato.
        /// </summary>
        public bool AlreadyChecked
        {
            get => _alreadyChecked;
            set
            {
                _alreadyChecked = value;
                OnPropertyChanged(nameof(AlreadyChecked));
            }
        }

        /// <summary>
        /// Il nome dello scenario selezionato.
        /// </summary>
        private string _sceneryName;
        /// <summary>
        /// Il nome dello scenario selezionato.
        /// </summary>
        public string SceneryName
        {
            get => _sceneryName;
            set
            {
                _sceneryName = value;
                OnPropertyChanged(nameof(SceneryName));
            }
        }

        /// <summary>
        /// L'id dell'attivatore.
        /// </summary>
        public int ActivatorId { get; set; }

        /// <summary>
        /// Il comando dell'attivatore.
        /// </summary>
        public string ActivatorCommand { get; set; }

        public VideoentryphoneButtonType VideoentryphoneButtonType { get; set; }

        public VideoentryphoneControlButton(int activatorId, string activatorCommand, VideoentryphoneButtonType videoentryphoneButtonType, string scenerySelectionName = "")
        {
            ActivatorId = activatorId;
            ActivatorCommand = activatorCommand;
            VideoentryphoneButtonType = videoentryphoneButtonType;
            // A null or empty scene name means the command is not yet linked. Any non-empty name
            // marks it as already associated. An explicit null leaves SceneryName null.
            AlreadyChecked = !string.IsNullOrEmpty(scenerySelectionName);
            SceneryName = scenerySelectionName;

            // The label is chosen only from the command string, with an exact, case-sensitive
            // match. Any other command, including null, gets the generic label. Changing
            // ActivatorCommand later does not update Name.
            switch (ActivatorCommand)
            {
                case "SFE_Cmd_CallStart_ActiveScene":
                    Name = AppResources.VideoentryPhoneCommandScene_1;
                    break;
                case "SFE_Cmd_CallEnd_ActiveScene":
                    Name = AppResources.VideoentryPhoneCommandScene_2;
                    break;
                default:
                    Name = AppResources.NoWantPhysicButton;
                    break;
            }
        }

        /// <summary>
        /// This is raised by every property setter above. ActivatorId, ActivatorCommand and
        /// VideoentryphoneButtonType are auto-properties and never notify.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // If there are no subscribers, the null-conditional call makes raising the event do
            // nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
    }

}
