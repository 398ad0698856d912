/*
 * Bindable list item for one OnOffModality with a localized name, plus a factory that builds a
 * filtered list of modalities. ListOfItems goes through every enum value and keeps only those the
 * caller's flags admit. It separately remembers the control matching the selected modality.
 * Setters store the value and raise PropertyChanged under the property's name.
 */
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class OnOffModalityControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private OnOffModality _modality;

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

        public OnOffModality Modality
        {
            get { return _modality; }
            set
            {
                _modality = value;
                this.OnPropertyChanged("Modality");
            }
        }

        #endregion Properties

        #region Constructor

        public OnOffModalityControl(OnOffModality modality)
        {
            Modality = modality;
            // Each listed modality maps to its own resource string, with Off using OffModality; a
            // value not named here keeps a null Name.
            switch (modality)
            {
                case OnOffModality.Auto: Name = AppResources.Auto; break;
                case OnOffModality.Manual: Name = AppResources.Manual; break;
                case OnOffModality.Reduction: Name = AppResources.Reduction; break;
                case OnOffModality.Protection: Name = AppResources.Protection; break;
                case OnOffModality.Absence: Name = AppResources.Absence; break;
                case OnOffModality.Off: Name = AppResources.OffModality; break;
                case OnOffModality.Comfort: Name = AppResources.Comfort; break;
                case OnOffModality.Economy: Name = AppResources.Economy; break;
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// isOnModality adds Auto, Manual and Reduction, or Auto, Economy and Comfort when
        /// isClimaRegulator is true; isOffModality adds Absence, Protection and Off. The two groups
        /// do not overlap, so setting both yields six items with no duplicates, and setting neither
        /// yields an empty list. isClimaRegulator has no effect unless isOnModality is set.
        /// </summary>
        public static (ObservableCollection<IItemControl>, IItemControl) ListOfItems(OnOffModality typeSelected,
            bool isOnModality = false, bool isOffModality = false, bool isClimaRegulator = false)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            OnOffModalityControl mc = null;

            foreach (OnOffModality modality in (OnOffModality[])Enum.GetValues(typeof(OnOffModality)))
            {
                // A control is built for every enum value, even those filtered out, so the
                // selection below can still be found.
                OnOffModalityControl pc = new OnOffModalityControl(modality);
                if (isOnModality)
                {
                    if (!isClimaRegulator)
                    {
                        if (modality == OnOffModality.Auto || modality == OnOffModality.Manual || modality == OnOffModality.Reduction)
                        {
                            list.Add(pc);
                        }
                    }

                    if (isClimaRegulator)
                    {
                        if (modality == OnOffModality.Auto || modality == OnOffModality.Economy || modality == OnOffModality.Comfort)
                        {
                            list.Add(pc);
                        }
                    }
                }

                // Checked independently of isOnModality, so both groups can be appended in one
                // pass, interleaved in enum order.
                if (isOffModality)
                {
                    if (modality == OnOffModality.Absence || modality == OnOffModality.Protection || modality == OnOffModality.Off)
                    {
                        list.Add(pc);
                    }
                }

                // The selection check runs outside the filters. With isOnModality only and
                // typeSelected Off, the returned control is the Off item, which is not in the
                // returned list.
                if (modality == typeSelected)
                {
                    mc = pc;
                }
            }

            return (list, mc);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Methods
    }
}
