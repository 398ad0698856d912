/*
 * Bindable list item for one CultureInfo, shown by its native name, with a factory listing each
 * culture in Languages.AdmittedLanguages. The constructor is private, so ListOfItems is the only
 * way to obtain instances. Setters store the value and raise PropertyChanged under the property's
 * name.
 */
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class LanguageControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private string _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;
        private CultureInfo _culture;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// These items never carry a plant state and are always clickable.
        /// </summary>
        public PlantState PlantState => PlantState.None;
        public bool Clickable => true;

        public string Name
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

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                _culture = value;
                this.OnPropertyChanged("Culture");
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Name comes from NativeName, the language's name written in that language itself.
        /// </summary>
        private LanguageControl(CultureInfo language)
        {
            Name = language.NativeName;
            Culture = language;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Matches cultures by two-letter ISO language code only, so a selection such as en-GB
        /// picks an admitted en-US entry. When several admitted cultures share the code, the last
        /// one in AdmittedLanguages becomes the selection. A null cultrueInfo compares against null
        /// and selects nothing.
        /// </summary>
        public static (ObservableCollection<IItemControl>, IItemControl) ListOfItems(CultureInfo cultrueInfo)
        {
            ObservableCollection<IItemControl> list = new ObservableCollection<IItemControl>();
            LanguageControl selected = null;

            foreach (var culture in Languages.AdmittedLanguages)
            {
                LanguageControl pc = new LanguageControl(culture);
                list.Add(pc);
                if (pc.Culture.TwoLetterISOLanguageName == cultrueInfo?.TwoLetterISOLanguageName)
                {
                    selected = pc;
                }
            }

            return (list, selected);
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
