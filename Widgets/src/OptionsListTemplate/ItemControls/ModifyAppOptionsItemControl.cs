/*
 * Pairs one ModifyAppOptionsItems value with a display name as a bindable list item. Setters
 * backed by fields store the value and raise PropertyChanged under the property's name;
 * AlreadyChecked is a plain auto-property that notifies no one. No factory exists here, so callers
 * build each item with the type and text to show.
 */
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class ModifyAppOptionsItemControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private ModifyAppOptionsItems _type;
        private string _name;
        private bool _isClicked;
        private int _textSize;

        #endregion Attributes

        #region Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public ModifyAppOptionsItems Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public bool IsClicked
        {
            get { return _isClicked; }
            set
            {
                _isClicked = value;
                OnPropertyChanged("IsClicked");
            }
        }

        public int TextSize
        {
            get { return _textSize; }
            set
            {
                _textSize = value;
                OnPropertyChanged("TextSize");
            }
        }

        public bool AlreadyChecked { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Name is supplied by the caller rather than derived from type, so the two are
        /// independent.
        /// </summary>
        public ModifyAppOptionsItemControl(ModifyAppOptionsItems type, string name)
        {
            Type = type;
            Name = name;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Handlers run only when subscribed; during construction none are, so the constructor's
        /// notifications are dropped.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methods
    }
}
