/*
 * Bindable list item for one TemperatureConfiguration, with a factory listing every value of that
 * enum. The visible name is read from Constants.Temperatures indexed by the configuration, once,
 * in the constructor. Setters store the value and raise PropertyChanged under the property's name.
 */
using ByMeLib;
using static ByMeLib.Constants;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class TemperatureControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private TemperatureConfiguration _temperatureType;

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

        public TemperatureConfiguration TemperatureType
        {
            get { return _temperatureType; }
            set
            {
                _temperatureType = value;
                this.OnPropertyChanged("TemperatureType");
            }
        }

        #endregion Properties

        #region Constructor

        public TemperatureControl(TemperatureConfiguration type)
        {
            TemperatureType = type;
            // Reassigning TemperatureType later does not refresh this Name.
            Name = Constants.Temperatures[type];
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Builds a fresh TemperatureControl for each enum value, in the order Enum.GetValues
        /// returns them, and returns the collection with the control equal to selected. The second
        /// element is typed as TemperatureControl, so callers get TemperatureType without a cast;
        /// it is null when selected matches no defined value.
        /// </summary>
        public static (ObservableCollection<IItemControl>, TemperatureControl x) ListOfItems(TemperatureConfiguration selected)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            TemperatureControl found = null;

            foreach (TemperatureConfiguration temperatures in (TemperatureConfiguration[])Enum.GetValues(typeof(TemperatureConfiguration)))
            {
                // Each call creates new instances, so a control held from an earlier call is never
                // the one returned.
                TemperatureControl control = new TemperatureControl(temperatures);
                list.Add(control);
                if (temperatures == selected)
                {
                    found = control;
                }
            }

            return (list, found);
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
