/*
 * Bindable list item for one TemperatureModality, labelled from localized resources and optionally
 * marked as active, plus a factory that lists the modalities a caller may choose. ListOfItems
 * starts from all enum values and drops Default and, on request, NeutralArea. It then builds one
 * item per remaining value, flagging the active one and remembering the selected one. Setters
 * store the value and raise PropertyChanged under the property's name.
 */
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class TemperatureModalityControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private String _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;

        private TemperatureModality _modality;

        #endregion Attributes

        #region Properties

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

        public TemperatureModality Modality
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

        public TemperatureModalityControl(TemperatureModality modality, bool isActive)
        {
            Modality = modality;
            // Only Summer, Winter and NeutralArea get a label; any other value leaves Name null.
            switch (modality)
            {
                case TemperatureModality.Summer:
                    Name = AppResources.Summer;
                    break;

                case TemperatureModality.Winter:
                    Name = AppResources.Winter;
                    break;

                case TemperatureModality.NeutralArea:
                    Name = AppResources.NeutralArea;
                    break;
            }

            if (isActive)
            {
                // Appends a space and the lowercased Active resource in parentheses; if Name was
                // null, concatenation treats it as empty, so the result starts with " (".
                Name = Name + " (" + AppResources.Active.ToLower() + ")";
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Both enum arguments default to Default, which is removed from the list, so with defaults
        /// nothing is marked active and the returned selection is null. Passing NeutralArea as
        /// typeSelected with neutralArea false also yields null, because that value is removed
        /// before the loop.
        /// </summary>
        public static (ObservableCollection<IItemControl>, IItemControl) ListOfItems(TemperatureModality typeSelected = TemperatureModality.Default, 
            TemperatureModality typeActive = TemperatureModality.Default, bool neutralArea = true)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            TemperatureModalityControl mc = null;

            List<TemperatureModality> modalities = new List<TemperatureModality>((TemperatureModality[])Enum.GetValues(typeof(TemperatureModality)));
            // Default is never offered as a choice.
            modalities.Remove(TemperatureModality.Default);

            if (!neutralArea)
            {
                modalities.Remove(TemperatureModality.NeutralArea);
            }


            foreach (TemperatureModality modality in modalities)
            {
                // The item equal to typeActive gets the active suffix; with the default typeActive
                // none does.
                TemperatureModalityControl pc = new TemperatureModalityControl(modality, modality == typeActive);
                list.Add(pc);

                if (modality == typeSelected)
                {
                    mc = pc;
                }
            }

            return (list, mc);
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
