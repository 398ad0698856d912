/*
 * Models a list item that stands for an action rather than a plant, so its plant state is fixed at
 * None. Its click, clickable and checked flags go through SetProperty, which raises
 * PropertyChanged only when a value really changes, so bound views are not refreshed for repeated
 * assignments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

using Widgets.CustomButton;

namespace Widgets.CustomListView.Controls
{
    public class ActionControl : IItemControl, INotifyPropertyChanged
    {
        #region IItemControl

        public PlantState PlantState => PlantState.None;
        public string Name { get; set; }
        public int TextSize { get; set; }

        bool _isClicked;
        public bool IsClicked
        {
            get { return _isClicked; }
            set { SetProperty(ref _isClicked, value); }
        }
        bool _clickable;
        public bool Clickable
        {
            get { return _clickable; }
            set { SetProperty(ref _clickable, value); }
        }

        bool _alreadyChecked;
        public bool AlreadyChecked
        {
            get { return _alreadyChecked; }
            set { SetProperty(ref _alreadyChecked, value); }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Returns early when the default equality comparer finds the values equal, so neither
        /// onChanged nor the notification fires. Otherwise it stores the value first, then runs
        /// onChanged, then notifies, so handlers already read the new value. CallerMemberName fills
        /// propertyName with the calling property's name.
        /// </summary>
        protected void SetProperty<T>(ref T backingStore, T value, Action onChanged = null, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return;
            }

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion
    }
}
