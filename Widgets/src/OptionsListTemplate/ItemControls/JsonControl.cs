/*
 * Bindable list item holding only a display string, with a factory that turns a JSON array of
 * strings into list items. ListOfItems reads each token and wraps each string value in a new
 * JsonControl. It then swaps the caller's selected control for the new instance carrying the same
 * name. Setters store the value and raise PropertyChanged under the property's name.
 */
using static ByMeLib.Constants;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Widgets.CustomListView;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class JsonControl : IItemControl, INotifyPropertyChanged
    {
        #region Attributes

        private string _name;
        private bool _isClicked;
        private int _textSize;
        private bool _alreadyChecked;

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

        #endregion Properties

        #region Constructor

        public JsonControl(string name)
        {
            Name = name;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Selection is matched by Name, not by reference. For ["a", "b"] with a selected control
        /// named "b", the returned selection is the newly built "b" item. If several entries share
        /// that name, the last one wins, since each later match still equals the replaced control's
        /// name. With no match, or a null selected, the caller's own argument comes back unchanged.
        /// </summary>
        public static (ObservableCollection<IItemControl>, JsonControl x) ListOfItems(JArray list, JsonControl selected = null)
        {
            ObservableCollection<IItemControl> l = new ObservableCollection<IItemControl>();

            foreach (JToken item in list)
            {
                if (item.Type == JTokenType.String)
                {
                    string value = item.Value<string>();
                    JsonControl control = new JsonControl(value);
                    l.Add(control);

                    if (value == selected?.Name)
                    {
                        selected = control;
                    }
                }
                else
                {
                    // Any non-string token, such as a number or nested object, aborts the whole
                    // build, and the partly filled collection is discarded.
                    throw new Exception("JsonArray in not in the correct format [\"value1\", \"value2\", ..., \"valueN\"]");
                }

            }

            return (l, selected);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Methods
    }
}
