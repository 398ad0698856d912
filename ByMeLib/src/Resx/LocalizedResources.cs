// LocalizedResources: the strings of a resource class (AppResources) read by key in the app's
// current language; XAML binds them as LocalizedStrings[Key]. Follows language changes.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;

namespace ByMeLib.Resx
{
    public class LocalizedResources : INotifyPropertyChanged
    {
        readonly ResourceManager _resourceManager;
        CultureInfo _currentCulture;

        public event PropertyChangedEventHandler PropertyChanged;

        public LocalizedResources(Type resource, CultureInfo language)
        {
            _resourceManager = new ResourceManager(resource.FullName, resource.Assembly);
            _currentCulture = language;
            MessagingCenter.Subscribe<object, CultureChangedMessage>(this, string.Empty, OnCultureChanged);
        }

        public string this[string key] => _resourceManager.GetString(key, _currentCulture);

        void OnCultureChanged(object sender, CultureChangedMessage message)
        {
            _currentCulture = message.NewCultureInfo;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }

    /// <summary>The language the app has switched to, sent through MessagingCenter.</summary>
    public class CultureChangedMessage
    {
        public CultureInfo NewCultureInfo { get; }

        public CultureChangedMessage(CultureInfo newCultureInfo) => NewCultureInfo = newCultureInfo;
    }
}
