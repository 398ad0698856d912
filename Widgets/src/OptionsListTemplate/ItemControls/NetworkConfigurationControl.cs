/*
 * Bindable list item for one NetworkConfigurationType, with a factory that lists every value of
 * that enum. Unlike the date and hour items, the display name is the enum member's own identifier
 * from ToString, not a localized resource, so renaming an enum member changes the visible text.
 * Setters store the value and raise PropertyChanged under the property's name.
 */
using static ByMeLib.Constants;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class NetworkConfigurationControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private NetworkConfigurationType _configurationType;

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

        public NetworkConfigurationType ConfigurationType
        {
            get { return _configurationType; }
            set
            {
                _configurationType = value;
                this.OnPropertyChanged("ConfigurationType");
            }
        }

        #endregion Properties

        #region Constructor

        public NetworkConfigurationControl(NetworkConfigurationType type)
        {
            ConfigurationType = type;
            // ToString gives the member name for a defined value and the number for an undefined
            // one.
            Name = type.ToString();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Creates one control per enum value, in the order Enum.GetValues returns them. It returns
        /// the collection with the control equal to selectedType, or null when none matches. The
        /// second element is exposed only as IItemControl.
        /// </summary>
        public static (ObservableCollection<IItemControl>, IItemControl) ListOfItems(NetworkConfigurationType selectedType)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            NetworkConfigurationControl slc = null;

            foreach (NetworkConfigurationType state in (NetworkConfigurationType[])Enum.GetValues(typeof(NetworkConfigurationType)))
            {
                NetworkConfigurationControl control = new NetworkConfigurationControl(state);
                list.Add(control);
                if (state == selectedType)
                {
                    slc = control;
                }
            }

            return (list, slc);
        }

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
