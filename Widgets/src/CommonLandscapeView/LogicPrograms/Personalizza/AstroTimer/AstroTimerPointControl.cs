/*
 * A list item for one AstroTimerPoint in the custom list view, holding its localized display name,
 * its enum name as Id, and selection flags. Every setter stores the value and raises
 * PropertyChanged unconditionally, even when the value is the same.
 */
using Widgets.CustomListView;
using System.ComponentModel;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    public class AstroTimerPointControl: IItemControl, INotifyPropertyChanged
    {
        private string _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private string _id;
        private AstroTimerPoint _astroTimerPoint;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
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

        public AstroTimerPoint AstroTimerPoint
        {
            get => _astroTimerPoint;
            set
            {
                _astroTimerPoint = value;
                OnPropertyChanged(nameof(AstroTimerPoint));
            }
        }

        public AstroTimerPointControl(AstroTimerPoint point)
        {
            // The backing field is written directly here, so no AstroTimerPoint notification is
            // raised. Name and Id go through their setters.
            _astroTimerPoint = point;
            // Localize throws ArgumentOutOfRangeException for any value other than Sunset, Dawn or
            // Duration, so construction fails for such a value.
            Name = point.Localize();
            Id = point.ToString();
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
