/*
 * Models a named counter whose string Value raises PropertyChanged when it changes, so bindings
 * refresh. Name, Idsf and Sfetype are plain properties that raise no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Widgets.CommonLandscapeView.Energy.ViewModels
{
    public class Counter : INotifyPropertyChanged
    {
        public string Name { get; set; }

        private string _value;

        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                SetProperty(ref _value, value);
            }
        }

        public int Idsf { get; set; }

        public string Sfetype { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting an equal value under the default comparer does nothing: no callback runs and no
        /// event fires. Otherwise the field is stored first, then onChanged runs, then the event
        /// fires with the caller's member name, so handlers see the new value.
        /// </summary>
        protected void SetProperty<T>(
            ref T backingStore, T value,
            Action onChanged = null,
            [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return;

            backingStore = value;
            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propertyName);
        }

        public void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
