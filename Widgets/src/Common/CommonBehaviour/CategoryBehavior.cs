using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.NavigationManager;
using Realms;
using Widgets.CommonLandscapeView.SceneryWizardLandscape;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the navigation levels of the home: Gestisci lists the plant's categories (the
    /// aggregators), Personalizza the settings; a category lists its functions (or shows its view)
    /// beside its sibling categories, a setting shows its view beside the other settings.
    /// </summary>
    public class CategoryBehavior : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        /// <summary>
        /// The functions a category lists: the ones DataManager counts for its aggregator; the rows a
        /// setting groups (general options, integrations, Philips Hue).
        /// </summary>
        public static IDictionary<ItemsCategory, Expression<Func<Realm, IQueryable<RealmObject>>>[]> Functions { get; } =
            new Dictionary<ItemsCategory, Expression<Func<Realm, IQueryable<RealmObject>>>[]>
            {
                { ItemsCategory.AggregatoreLuci, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetLights() } },
                { ItemsCategory.AggregatoreTapparelle, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetShutters(), r => Queries.GetCommandsBySFType(r, "SF_Shutter") } },
                { ItemsCategory.AggregatoreClima, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetClimas(), r => Queries.GetCommandsBySFType(r, "SF_Clima") } },
                { ItemsCategory.AggregatoreProgrammiLogici, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetMainLps() } },
                { ItemsCategory.AggregatorActuatorsVarious, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetVariousActuators() } },
                { ItemsCategory.AggregatoriMultimedia, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetAudioZones() } },
                { ItemsCategory.AggregatoreSensori, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetSensors() } },
                { ItemsCategory.AggregatoreEnergia, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetElectricitySystemFunctions(), r => r.GetElectricityMeasureSystemFunctions(), r => Queries.GetLoads(r) } },
                { ItemsCategory.AggregatoreIrrigazione, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetIrrigations() } },
                { ItemsCategory.IrrigationOptions, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetIrrigations() } },
                { ItemsCategory.SettingsProgrammiLogici, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetMainLps() } },
                { ItemsCategory.AggregatoriAccess, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetAccesses(), r => r.GetActuatorAccess(), r => r.GetActuatorAccessSip(), r => r.GetKeyButtons() } },
                { ItemsCategory.AggregatorVideoEntryphone, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetVideoentryphoneIntercoms(), r => r.GetVideoentryphonePlates() } },
                { ItemsCategory.CamerasAggregator, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.GetVideoentryphoneCamera(), r => r.GetVideoentryphoneDigitalCamera(), r => r.GetVideoentryphonePlates() } },
                { ItemsCategory.GeneralOptions, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => Queries.GetGeneralOptions(r, UIMeasure.DeviceType.IsMts()) } },
                { ItemsCategory.ThirdPartyIntegration, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => Queries.GetThirdPartyIntegration(r) } },
                { ItemsCategory.PhilipsHue, new Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => Queries.GetPhilipsHue(r) } },
            };

        /// <summary>
        /// The view a category or a setting shows in place of a list of functions.
        /// </summary>
        public static IDictionary<ItemsCategory, Func<ContentView>> Views { get; } = new Dictionary<ItemsCategory, Func<ContentView>>
        {
            { ItemsCategory.SceneryOptions, () => new SceneryList() },
            { ItemsCategory.AmbientOptions, () => new CommonLandscapeView.Ambient.AmbientList() },
            { ItemsCategory.ClimaOptions, () => new CommonLandscapeView.Clima.Personalizza.ClimaOptionsList() },
            { ItemsCategory.AggregatoreSensori, () => new CommonLandscapeView.Sensors.SensorsList() },
            { ItemsCategory.SensoriOptions, () => new CommonLandscapeView.Sensors.SensorsList() },
            { ItemsCategory.EnergyOptions, () => new CommonLandscapeView.Energy.PersonalizzaEnergy.EnergyOptionsList() },
            { ItemsCategory.NotificationOptions, () => new CommonLandscapeView.OpzioniNotifiche.NotificationsList() },
            { ItemsCategory.ManageApps, () => new CommonLandscapeView.ManageApps.ManageAppsList() },
            { ItemsCategory.VideoentryphoneOptions, () => new CommonLandscapeView.VideoentryphoneOptions.VideoentryphoneOptionsList() },
            { ItemsCategory.BridgeHue, () => new CommonLandscapeView.Integrations.PhilipsHue.BridgeHueList() },
            { ItemsCategory.LampadeHue, () => new CommonLandscapeView.Integrations.PhilipsHue.LampadeHueList() },
        };

        public bool CanDoAction(EventArgsItemClicked args)
        {
            var category = args.ClickedItem.Model.Category;
            return category == ItemsCategory.Gestisci || category == ItemsCategory.Personalizza
                || Functions.ContainsKey(category) || Views.ContainsKey(category);
        }

        public void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            var category = item.Model.Category;
            Expression<Func<Realm, IQueryable<RealmObject>>> homeItems = r => Queries.GetHomeLeftItems(r);
            Expression<Func<Realm, IQueryable<RealmObject>>> categories = r => Queries.GetAggregators(r);
            Expression<Func<Realm, IQueryable<RealmObject>>> settings = r => r.GetPersonalizzaSettings(UIMeasure.DeviceType.IsMts());

            // A setting opened from a setting's own list (integrations > Philips Hue > bridge) shows
            // that list beside it; one beside it (on the left) keeps the left list.
            var head = NavigationManager.Instance.Stack.LastOrDefault();
            IEnumerable<Expression<Func<Realm, IQueryable<RealmObject>>>> left = new[] { item.Model is SettingItemModel ? settings : categories };
            if (item.Model is SettingItemModel && head?.SelectedItem is SettingItemModel)
                left = NavigationManager.TokensAreOnSameLevel(head, new NavigationToken(item.Model, null, null, null)) ? head.LeftItems : head.RightItems ?? head.LeftItems;

            NavigationToken token;
            if (category == ItemsCategory.Gestisci || category == ItemsCategory.Personalizza)
                token = new NavigationToken(item.Model, item.Title, new[] { homeItems }, new[] { category == ItemsCategory.Gestisci ? categories : settings });
            else
                token = new NavigationToken(item.Model, item.Title, left,
                    Functions.TryGetValue(category, out var functions) ? functions : null,
                    Views.TryGetValue(category, out var view) ? view : null);
            NavigationManager.Instance.Push(token);
        }
    }
}
