/*
 * Represents one audio source as a bindable list item with a display name, an id, a text size and
 * two selection flags. Every property setter raises PropertyChanged with that property's name, so
 * a bound list view can refresh the item.
 */
using ByMeLib.DataModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.CommonLandscapeView.Audio
{
    public class AudioSourceControl : IItemControl, INotifyPropertyChanged
    {
        private string _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private string _id;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsClicked
        {
            get => _isClicked;
            set
            {
                _isClicked = value;
                OnPropertyChanged(nameof(IsClicked));
            }
        }

        public int TextSize
        {
            get => _textSize;
            set
            {
                _textSize = value;
                OnPropertyChanged(nameof(TextSize));
            }
        }

        public bool AlreadyChecked
        {
            get => _alreadyChecked;
            set
            {
                _alreadyChecked = value;
                OnPropertyChanged(nameof(AlreadyChecked));
            }
        }

        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// The name comes from the source's localized-name lookup, and the id is passed in
        /// separately. IsClicked and AlreadyChecked start false, and TextSize starts at 0 until a
        /// caller sets it.
        /// </summary>
        public AudioSourceControl(SystemFunctionData audioSource, string id)
        {
            Name = audioSource.TryGetLocalizedName();
            Id = id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call means raising with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
