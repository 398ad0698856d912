/*
 * Builds Realm queries over stored system functions and related records, plus the static tables
 * that classify them by category. Telemetry lookups narrow GetAllSfData by an Sftype string, and
 * the IQueryable results stay lazy, so they run against whichever Realm the caller passes and must
 * be consumed while that Realm is open. The two gateway checks instead open their own Realm from
 * ByMeRealmProvider, read gateway and connection data from it, and dispose it before returning.
 * Expression fields hold predicates as expression trees so a LINQ provider can translate them, and
 * the dictionaries map item categories to source queries, extra filters, presence checks and
 * permission codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Essentials;
using ByMeLib.DataModel;
using ByMeLib.Models;
using Newtonsoft.Json;
using Realms;
using Constants = ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;

namespace ByMeLib.Database
{
    public static partial class Queries
    {
        /// <summary>
        /// Exact, case-sensitive match on Sftype; nothing is read until the result is enumerated.
        /// Unlike the water and gas versions below, this one is an extension method, so it can be
        /// called as realm.GetTelemetryElectricityData().
        /// </summary>
        public static IQueryable<SystemFunctionData> GetTelemetryElectricityData(this Realm realm) =>
            GetAllSfData(realm).Where(data => data.Sftype == "SF_TelemetryEnergy");

        /// <summary>
        /// Same shape as the electricity query, but not an extension method, so the Realm is passed
        /// as an ordinary argument.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetTelemetryWaterData(Realm realm) =>
            GetAllSfData(realm).Where(data => data.Sftype == "SF_TelemetryWater");

        public static IQueryable<SystemFunctionData> GetTelemetryGasData(Realm realm) =>
            GetAllSfData(realm).Where(data => data.Sftype == "SF_TelemetryGas");

        /// <summary>
        /// All three conditions must hold: for gateway "A" and idSf 5, a row with Sftype
        /// "SF_Telemetry", UuidGateway "A" and Idsf 5 matches, while the same row with Idsf 6 or
        /// another gateway does not. More than one row can match, so the caller gets a query rather
        /// than a single item.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetTelemetryThermostatData(Realm realm, string gatewayUid, int idSf) =>
            GetAllSfData(realm).Where(data => data.Sftype == "SF_Telemetry" && data.UuidGateway == gatewayUid && data.Idsf == idSf);

        /// <summary>
        /// Returns true as soon as a stored gateway's server tag or a main-plant connection model's
        /// Model parses to the Ag gateway type; servers are checked first, and empty lists on both
        /// sides give false.
        /// </summary>
        private static bool IsAgConfigured()
        {
            // The Realm is opened here and owned by this method, so it is disposed in the finally
            // block rather than by the caller.
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                var servers = GetGateways(realm).ToList();
                var connectedGateways = GetMainPlantGwxConnectionModels(realm).ToList();

                // The lists hold live realm objects, so the loops below run before the finally
                // block disposes the realm.

                foreach (var server in servers)
                {
                    if (Comm.Model.Gateway.ParseGatewayType(server.Serverinfo.Servertag) == Comm.Model.Gateway.GatewayTypes.Ag)
                        return true;
                }

                foreach (var gateway in connectedGateways)
                {
                    if (Comm.Model.Gateway.ParseGatewayType(gateway.Model) == Comm.Model.Gateway.GatewayTypes.Ag)
                        return true;
                }

                return false;
            }
            finally
            {
                // Runs on every exit path, including the early returns inside both loops and any
                // exception thrown while parsing, so this method does not leave its Realm open.
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Unlike IsAgConfigured, matching is by exact literal tag, "VG2F+" or "VGIP", compared
        /// case-sensitively, not through ParseGatewayType.
        /// </summary>
        private static bool IsVg2FConfigured()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                // Where runs in memory over the materialized list and is deferred, so it is only
                // evaluated by Any in the return statement; that happens before the finally block
                // disposes the Realm, which matters because the filter reads properties of live
                // Realm objects.
                var servers = GetGateways(realm).ToList().Where(gateway => gateway.Serverinfo.Servertag == "VG2F+" || gateway.Serverinfo.Servertag == "VGIP");
                var connectedGateways = GetMainPlantGwxConnectionModels(realm).ToList().Where(gateway => gateway.Model == "VG2F+" || gateway.Model == "VGIP");

                // Connection models are only enumerated when no server matched, since ||
                // short-circuits.
                return servers.Any() || connectedGateways.Any();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// A row passes only when its Sftype is none of the four listed; it is kept as an
        /// expression tree so it can be joined with other predicates through And or Or and still be
        /// translated as one query.
        /// </summary>
        private static readonly Expression<Func<SystemFunctionData, bool>> excludedSf =
            sf => sf.Sftype != "SF_Energy" &&
                  sf.Sftype != "SF_Sensor" &&
                  sf.Sftype != "SF_VideoDoorEntrySystem" &&
                  sf.Sftype != "SF_IrrigationLogicProgram";

        /// <summary>
        /// The six categories listed here are the same six used as keys in SceneryCategoriesData.
        /// </summary>
        private static List<Constants.ItemsCategory> SceneryCategoriesAllowed { get; } = new List<Constants.ItemsCategory>
        {
            Constants.ItemsCategory.AggregatoreLuci,
            Constants.ItemsCategory.AggregatoreTapparelle,
            Constants.ItemsCategory.AggregatoreClima,
            Constants.ItemsCategory.AggregatorActuatorsVarious,
            Constants.ItemsCategory.AggregatoriMultimedia,
            Constants.ItemsCategory.AggregatoriAccess
        };

        /// <summary>
        /// Each category pairs a source query, called with a Realm, with an optional extra
        /// predicate on Sstype. Lights and shutters carry a null Predicate, so no extra filter is
        /// supplied for them. For AggregatoreClima, GetClimas is narrowed further: a row with
        /// Sstype "SS_Clima_Zone" is kept, one with "SS_Clima_Temperature" is not.
        /// </summary>
        private static Dictionary<Constants.ItemsCategory,
            (Func<Realm, IQueryable<SystemFunctionData>> GetAllFromDb, Expression<Func<SystemFunctionData, bool>> Predicate)>
            SceneryCategoriesData { get; } = new Dictionary<Constants.ItemsCategory,
            (Func<Realm, IQueryable<SystemFunctionData>> GetAllFromDb, Expression<Func<SystemFunctionData, bool>> Predicate)>
            {
                {
                    Constants.ItemsCategory.AggregatoreLuci,
                    (GetLights, null)
                },
                {
                    Constants.ItemsCategory.AggregatoreTapparelle,
                    (GetShutters, null)
                },
                {
                    Constants.ItemsCategory.AggregatoreClima,
                    (GetClimas, sf => sf.Sstype == "SS_Clima_Control" || sf.Sstype == "SS_Clima_Zone")
                },
                {
                    // Keeps every automation except the four timer and technical-alarm subtypes,
                    // the same four that excludedSs also rejects.
                    Constants.ItemsCategory.AggregatorActuatorsVarious,
                    (GetAutomations, sf => sf.Sstype != "SS_Automation_TimerWeekly" &&
                                             sf.Sstype != "SS_Automation_TimerPeriodic" &&
                                             sf.Sstype != "SS_Automation_TimerAstronomic" &&
                                             sf.Sstype != "SS_Automation_TechnicalAlarm")
                },
                {
                    // Only audio zones qualify here.
                    Constants.ItemsCategory.AggregatoriMultimedia,
                    (GetAudio, sf => sf.Sstype == "SS_Audio_Zone")
                },

                {
                    // Gates and door/window accesses are kept; any other access subtype is
                    // dropped.
                    Constants.ItemsCategory.AggregatoriAccess,
                    (GetAccesses, sf => sf.Sstype == "SS_Access_Gate" || sf.Sstype == "SS_Access_DoorWindow")
                }
            };

        /// <summary>
        /// True when Sstype is none of the listed audio source, alarm-plant, logic program, 2F/Sip
        /// actuator, timer and technical-alarm subtypes; written as one &amp;&amp; chain of
        /// inequalities so it stays a single translatable expression.
        /// </summary>
        private static readonly Expression<Func<SystemFunctionData, bool>> excludedSs =
            sf => sf.Sstype != "SS_Audio_Bluetooth" &&
                  sf.Sstype != "SS_Audio_DockingStation" &&
                  sf.Sstype != "SS_Audio_RadioFM" &&
                  sf.Sstype != "SS_Audio_RCA" &&
                  sf.Sstype != "SS_SaiPlant_InputExp" &&
                  sf.Sstype != "SS_SaiPlant_OutputExp" &&
                  sf.Sstype != "SS_SaiPlant_ControlUnit" &&
                  sf.Sstype != "SS_SaiPlant_ControlUnitAnomalies" &&
                  sf.Sstype != "SS_SaiPlant_Connector" &&
                  sf.Sstype != "SS_SaiPlant_Keyboard" &&
                  sf.Sstype != "SS_Audio_RCA" &&
                  sf.Sstype != "SS_LogicProgram_CyclicalProgram" &&
                  sf.Sstype != "SS_LogicProgram_WeekProgram" &&
                  sf.Sstype != "SS_LogicProgram_PeriodicProgram" &&
                  sf.Sstype != "SS_Actuator_Light_2F" &&
                  sf.Sstype != "SS_Actuator_Light_Sip" &&
                  sf.Sstype != "SS_Actuator_Access_2F" &&
                  sf.Sstype != "SS_Actuator_Access_Sip" &&
                  sf.Sstype != "SS_Actuator_Automation_2F" &&
                  sf.Sstype != "SS_Actuator_Automation_Sip" &&
                  sf.Sstype != "SS_Automation_TimerWeekly" &&
                  sf.Sstype != "SS_Automation_TimerPeriodic" &&
                  sf.Sstype != "SS_Automation_TimerAstronomic" &&
                  sf.Sstype != "SS_Automation_TechnicalAlarm";

        /// <summary>
        /// Drops the five weather-style clima measurements (temperature, wind speed, rain amount,
        /// pressure, humidity); any other clima subtype passes.
        /// </summary>
        private static readonly Expression<Func<SystemFunctionData, bool>> excludedSsForAmbientView =
            sf => sf.Sstype != "SS_Clima_Temperature" &&
                  sf.Sstype != "SS_Clima_WindSpeed" &&
                  sf.Sstype != "SS_Clima_RainAmount" &&
                  sf.Sstype != "SS_Clima_Pressure" &&
                  sf.Sstype != "SS_Clima_Humidity";

        /// <summary>
        /// Case-insensitive substring test: an Sstype such as "SS_Synoptic_Light" contains
        /// "Synoptic", so it is rejected, while "SS_Light_Switch" passes.
        /// </summary>
        private static readonly Expression<Func<SystemFunctionData, bool>> _isNotKnx =
            sf => !sf.Sstype.Contains("synoptic", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Determines if at least one element inside category is present
        /// </summary>
        private static readonly IDictionary<Constants.ItemsCategory, Func<Realm, bool, bool>> HasElements =
            new Dictionary<Constants.ItemsCategory, Func<Realm, bool, bool>>
            {
                {
                    Constants.ItemsCategory.EnergyOptions,
                    (r, _) => GetElectricitySystemFunctions(r).Any()
                              || GetEnergyMeasureCounters(r).Any()
                },
                {
                    Constants.ItemsCategory.SettingsProgrammiLogici, (r, _) =>
                    GetLogicPrograms(r).Any()
                    || GetCalendarTimerLogicProgram(r).Any()
                    || GetAstroTimerLogicProgram(r).Any()
                },
                {
                    Constants.ItemsCategory.ClimaOptions,
                    (r, _) => GetClimas(r).Any()
                },
                {
                    Constants.ItemsCategory.SensoriOptions, (_, isMtsOrOnlyP378AgConnected) => isMtsOrOnlyP378AgConnected
                },
                {
                    Constants.ItemsCategory.IrrigationOptions,
                    (r, isMtsOrOnlyP378AgConnected) => isMtsOrOnlyP378AgConnected
                                                       && GetIrrigationsLP(r).Any()
                                                       && GetIrrigations(r).Any()
                },
                {
                    Constants.ItemsCategory.AlarmOptions,
                    (r, _) => GetByAlarmServerData(r).Count > 0
                              || GetByAlarmGwxConnectionModels(r).Any()
                },
                {
                    Constants.ItemsCategory.SceneryOptions, (__, isNotPlantIot) => isNotPlantIot
                },
                {
                    Constants.ItemsCategory.PhilipsHue, (_, isMtsOrOnlyP378AgConnected) =>
                    isMtsOrOnlyP378AgConnected
                },
                {
                    Constants.ItemsCategory.HomeKit, (r, isMtsOrOnlyP378AgConnected) =>
                    Constants.DeviceInfoMobile.IsIOS && isMtsOrOnlyP378AgConnected && GetHomekit(r).Any()
                }
            };

        /// <summary>
        /// Maps categories to their permission codes; PhilipsHue lists two. Categories with no
        /// entry, such as AlarmOptions, HomeKit and ThirdPartyIntegration, need TryGetValue or
        /// ContainsKey, because the dictionary indexer throws KeyNotFoundException for a missing
        /// key.
        /// </summary>
        private static readonly IDictionary<Constants.ItemsCategory, List<string>> PermissionsForCategory =
            new Dictionary<Constants.ItemsCategory, List<string>>
            {
                { Constants.ItemsCategory.SceneryOptions, new List<string>() { "SCENE_PERSONALIZE" } },
                { Constants.ItemsCategory.EnergyOptions, new List<string>() { "ENERGY_PERSONALIZE" } },
                { Constants.ItemsCategory.SettingsProgrammiLogici, new List<string>() { "PROGRAM_PERSONALIZE" } },
                { Constants.ItemsCategory.ClimaOptions, new List<string>() { "CLIMATE_PERSONALIZE" } },
                { Constants.ItemsCategory.SensoriOptions, new List<string>() { "SENSOR_PERSONALIZE" } },
                { Constants.ItemsCategory.IrrigationOptions, new List<string>() { "IRRIGATION_PERSONALIZE" } },
                { Constants.ItemsCategory.PhilipsHue, new List<string>() { "APP_PERSONALIZE", "LIGHT_PERSONALIZE" } }
            };

        /// <summary>
        /// Seven categories in a fixed order. ThirdPartyIntegration appears here but has no key in
        /// HasElements or PermissionsForCategory, while AlarmOptions, PhilipsHue and HomeKit have
        /// HasElements entries but are not listed here.
        /// </summary>
        private static readonly List<Constants.ItemsCategory> ItemsCategories = new List<Constants.ItemsCategory>
        {
            Constants.ItemsCategory.SceneryOptions,
            Constants.ItemsCategory.EnergyOptions,
            Constants.ItemsCategory.SettingsProgrammiLogici,
            Constants.ItemsCategory.ClimaOptions,
            Constants.ItemsCategory.SensoriOptions,
            Constants.ItemsCategory.IrrigationOptions,
            Constants.ItemsCategory.ThirdPartyIntegration
        };

        /// <summary>
        /// Ascending by Priority, so the lowest Priority value comes first.
        /// </summary>
        public static IQueryable<NotificationLedData> GetNotificationLeds(this Realm r) =>
            r.All<NotificationLedData>().OrderBy(n => n.Priority);

        /// <summary>
        /// Returns null when no stored LED has that NotificationId.
        /// </summary>
        public static NotificationLedData GetNotificationLedById(Realm r, string notificationId) =>
            r.All<NotificationLedData>().FirstOrDefault(n => n.NotificationId == notificationId);

        public static IQueryable<NotificationModel> GetNotificationModels(Realm r) =>
            r.All<NotificationModel>();

        /// <summary>
        /// Returns a query over every SerialNumber row, not a single value.
        /// </summary>
        public static IQueryable<SerialNumber> GetSerialNumber(Realm r) =>
            r.All<SerialNumber>();

        #region Generic Queries

        /// <summary>
        /// Gets all SystemFunctionData from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SystemFunctionData> GetAllSfData(this Realm r) =>
            r.All<SystemFunctionData>();

        /// <summary>
        /// Gets all Installed Apps from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<InstalledApp> GetAllInstalledApp(Realm r) =>
            r.All<InstalledApp>();

        /// <summary>
        /// Gets all setting Items from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SettingItemModel> GetAllSettingItemModel(Realm r) =>
            r.All<SettingItemModel>();

        /// <summary>
        /// Gets all scenery activator from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SceneryActivator> GetAllSceneryActivator(Realm r) =>
            r.All<SceneryActivator>();

        /// <summary>
        /// Gets all aggregators from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<AggregatorModel> GetAllAggregatorModel(this Realm r) =>
            r.All<AggregatorModel>();

        /// <summary>
        /// Gets all Lang Dictionary from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<LangDictionaryModel> GetAllLangDictionaryModel(Realm r) =>
            r.All<LangDictionaryModel>();

        /// <summary>
        /// Gets all Favourites from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<FavouriteModel> GetAllFavouriteModel(this Realm r) =>
            r.All<FavouriteModel>();

        /// <summary>
        /// Gets all scenes from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SceneryData> GetAllSceneryData(this Realm r) =>
            r.All<SceneryData>();

        /// <summary>
        /// Gets all scene activators from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SceneActivatorData> GetAllSceneActivatorData(this Realm r) =>
            r.All<SceneActivatorData>();

        /// <summary>
        /// Gets all ambient data from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<AmbientDataModel> GetAllAmbientDataModel(Realm r) =>
            r.All<AmbientDataModel>();

        /// <summary>
        /// Gets all sequence camera from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SequenceCameraModel> GetAllSequenceCameraModel(this Realm r) =>
            r.All<SequenceCameraModel>();

        /// <summary>
        /// Gets all HomeItem from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<HomeItem> GetAllHomeItem(this Realm r) =>
            r.All<HomeItem>();

        /// <summary>
        /// Gets all BellyElement from database
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<BellyElement> GetAllBellyElements(Realm r) =>
            r.All<BellyElement>();
        /// <summary>
        /// Gets alla SfServer
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<SfServer> GetAllSfServer(Realm r) =>
            r.All<SfServer>();
        /// <summary>
        /// Gets alla ConfDoc
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<ConfDoc> GetAllConfDoc(Realm r) =>
            r.All<ConfDoc>();
        /// <summary>
        /// Gets alla Element
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static IQueryable<Element> GetAllSfServerElement(Realm r) =>
            r.All<Element>();
        /// <summary>
        /// Returns every BackgroundImage row; nothing here filters for custom images.
        /// </summary>
        public static IQueryable<BackgroundImage> GetCustomBackgroundImage(Realm r) =>
            r.All<BackgroundImage>();
        #endregion
    }
}
