/*
 * Bindable list item for one DateFormat value, plus a factory that builds the full set of choices.
 * ListOfItems walks every value of the DateFormat enum and creates one DateControl per value. It
 * returns them together with the control matching the caller's selection. Each property setter
 * stores its value and raises PropertyChanged under the property's name.
 */
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class DateControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private DateFormat _dateFormat;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Fixed values: these items never carry a plant state and can always be clicked.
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

        public DateFormat DateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                this.OnPropertyChanged("DateFormat");
            }
        }

        #endregion Properties

        #region Constructor

        public DateControl(DateFormat type)
        {
            DateFormat = type;
            // GGMMAA gets the first format label; every other DateFormat value shares the second
            // label.
            Name = type == DateFormat.GGMMAA ? AppResources.DateFormat1Uppercase : AppResources.DateFormat2Uppercase;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returns the filled collection and the control whose format equals selected; if selected
        /// matches no enum value, the second element is null. Every control is created anew on each
        /// call, so instances from an earlier call are not reused.
        /// </summary>
        public static (ObservableCollection<IItemControl>, DateControl x) ListOfItems(DateFormat selected)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            DateControl found = null;

            foreach (DateFormat state in (DateFormat[])Enum.GetValues(typeof(DateFormat)))
            {
                DateControl control = new DateControl(state);
                list.Add(control);
                if (state == selected)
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
