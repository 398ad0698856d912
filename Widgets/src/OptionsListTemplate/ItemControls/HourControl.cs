/*
 * Bindable list item for one HourFormat value, and a factory producing one item per enum value.
 * The display name is read from Constants.Hours indexed by the format. Setters store the value and
 * raise PropertyChanged with the property's name, so bound views follow changes.
 */
using ByMeLib;
using static ByMeLib.Constants;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class HourControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private HourFormat _hourFormat;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// These items never carry a plant state and are always clickable.
        /// </summary>
        public PlantState PlantState => PlantState.None;
        public bool Clickable => true;

        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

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

        public HourFormat HourFormat
        {
            get { return _hourFormat; }
            set
            {
                _hourFormat = value;
                this.OnPropertyChanged("HourFormat");
            }
        }

        #endregion Properties

        #region Constructor

        public HourControl(HourFormat type)
        {
            HourFormat = type;
            // Name is read once here; later changes to HourFormat do not update it.
            Name = Constants.Hours[type];
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Builds a new HourControl for each HourFormat value, in the order Enum.GetValues returns
        /// them, and remembers the one equal to typeSelected. The tuple's second element is typed
        /// as IItemControl and is null when no value matches.
        /// </summary>
        public static (ObservableCollection<IItemControl>, IItemControl) ListOfItems(HourFormat typeSelected)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            HourControl tc = null;

            foreach (HourFormat type in (HourFormat[])Enum.GetValues(typeof(HourFormat)))
            {
                HourControl pc = new HourControl(type);
                list.Add(pc);
                if (type == typeSelected)
                {
                    tc = pc;
                }
            }

            return (list, tc);
        }

        /// <summary>
        /// Invokes handlers only when someone is subscribed; during construction nobody is, so the
        /// constructor's notifications are dropped.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Methods
    }
}
