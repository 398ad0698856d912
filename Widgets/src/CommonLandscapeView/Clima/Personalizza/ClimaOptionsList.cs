using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.Clima.Personalizza.Popups.Thermostats;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Clima.Personalizza
{
    /// <summary>
    /// The climate setting (ClimaOptions): the plant's thermostat zones, each opening its weekly
    /// programming (ClimaProgramming) for the season its change-over mode is in (heating: winter).
    /// </summary>
    public sealed class ClimaOptionsList : ByMeContentView
    {
        public ClimaOptionsList()
        {
            var zones = new StackLayout();
            var realm = ByMeRealmProvider.GetRealm();
            foreach (var zone in Queries.GetClimas(realm).ToList().Where(c => c.Sstype == "SS_Clima_Zone"))
            {
                var uid = zone.Uid;
                var modality = zone.States.FirstOrDefault(s => s.Sfetype == "SFE_State_ChangeOverMode")?.Value == "Heating"
                    ? TemperatureModality.Winter
                    : TemperatureModality.Summer;
                var row = new Button { Text = zone.TryGetLocalizedName() };
                row.Clicked += (s, e) => Navigation.TryPushAsync(new ClimaProgramming(uid, modality));
                zones.Children.Add(row);
            }
            realm.TryDispose();
            Content = new ScrollView { Content = zones };
        }
    }
}
