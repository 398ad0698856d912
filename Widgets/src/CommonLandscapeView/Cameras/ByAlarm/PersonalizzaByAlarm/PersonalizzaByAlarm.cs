using System.Collections.Generic;
using System.Collections.ObjectModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.EditRow;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm
{
    /// <summary>
    /// The view the alarm options token carries (NavigationToken.ViewFunc) when the PIN opens the
    /// by-alarm customisation settings: the zones' setting, whose edit key opens the zones list
    /// (ListOfZones: a zone's exclusion, and its camera through VideoCameraAssociation).
    /// </summary>
    public class PersonalizzaByAlarm : ContentView
    {
        public PersonalizzaByAlarm()
        {
            var zones = new EditRowModel { MainText = new List<(string, Color)> { (AppResources.ResourceManager.GetString("ZoneSettingsTitle", AppResources.Culture), Color.White) } };
            var list = new ByMeList { ItemsSource = new ObservableCollection<RowModel> { zones } };
            list.IconTapped += (s, e) => Navigation.TryPushAsync(new ListOfZones());
            Content = list;
        }
    }
}
