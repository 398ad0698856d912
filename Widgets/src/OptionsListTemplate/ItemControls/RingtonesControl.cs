/*
 * Bindable list item describing one ringtone by display name, file path and an IsFromSdCard flag.
 * Name, IsClicked, TextSize and AlreadyChecked raise PropertyChanged through their setters. Path
 * and IsFromSdCard are plain auto-properties, so changing them after binding does not refresh the
 * view. There is no list factory: callers construct one item per ringtone.
 */
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class RingtonesControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private string _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// These items never carry a plant state and are always clickable.
        /// </summary>
        public PlantState PlantState => PlantState.None;
        public bool Clickable => true;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public bool IsFromSdCard { get; set; }

        public string Path { get; set; }

        public bool IsClicked
        {
            get { return _isClicked; }
            set
            {
                _isClicked = value;
                this.OnPropertyChanged("IsClicked");
            }
        }

        public int TextSize
        {
            get { return _textSize; }
            set
            {
                _textSize = value;
                this.OnPropertyChanged("TextSize");
            }
        }

        public bool AlreadyChecked
        {
            get { return _alreadyChecked; }
            set
            {
                _alreadyChecked = value;
                this.OnPropertyChanged("AlreadyChecked");
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// All three values are stored as given, with no checks on the name or path.
        /// </summary>
        public RingtonesControl(string name, string path, bool isFromSdCard)
        {
            Name = name;
            Path = path;
            IsFromSdCard = isFromSdCard;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Invokes handlers only when at least one is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Methods
    }
}
