using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.DataModel;
using Realms;

namespace ByMeLib.Database
{

    /// <summary>
    /// Classe di istanze static di queries sul database
    /// </summary>
    public static partial class Queries
    {

        /// <summary>
        /// Query istanza sui sf RGB
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetRgbLight(Realm r) => GetAllSfData(r).Where(sf => sf.Sstype == "SS_Light_DimmerRGB");

        /// <summary>
        /// Query sui sf RGB con matching per Uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static SystemFunctionData GetRgbLightByUId(Realm r, string uid) => GetAllSfData(r).FirstOrDefault(sf => sf.Sstype == "SS_Light_DimmerRGB" && sf.Uid == uid);

        /// <summary>
        /// Query sui sf Dimmer Dinamico con matching per Uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetDynamicDimmerLightByUid(this Realm r, string uid) => GetAllSfData(r).Where(sf => sf.Uid == uid && (sf.Sstype == "SS_Light_DynamicDimmer" || sf.Sstype == "SS_Light_PhilipsDynamicDimmer"));

        /// <summary>
        /// Query sui sf con matching per Uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetDynamicDimmerRgbLightByUId(Realm r, string uid) => GetAllSfData(r).Where(sf => sf.Uid == uid);

        /// <summary>
        /// Query sui sf Philips Bridge
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetConfigBridges(Realm r) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_PhilipsHue_Config_Bridge");

        /// <summary>
        /// Query sui sf Philips Lights
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetLightsHue(Realm r) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_PhilipsHue_Config_Lights");

        /// <summary>
        /// Get philips hue account from database and lights configured.
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SettingItemModel> GetPhilipsHue(Realm r) => GetAllSettingItemModel(r).Where(s => s.SettingCategory == (int)Constants.ItemsCategory.BridgeHue || s.SettingCategory == (int)Constants.ItemsCategory.LampadeHue).OrderBy(s => s.OrderParameter);

        /// <summary>
        /// Recupero i dati del SystemFunction SS_HomeKit con sftype = SF_ThirdPartyIntegration (homekit setup code)
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetHomekitSetupCode(Realm r) => r.All<SystemFunctionData>().Where(sf => sf.Sftype == "SF_ThirdPartyIntegration" && sf.Sstype == "SS_HomeKit");

        /// <summary>
        /// Recupero tutti i SystemFunction con sftype = SF_ThirdPartyIntegration (Servizio su Nodo : Integrazione terza parte Homekit)
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetHomekit(Realm r) => r.All<SystemFunctionData>().Where(sf => sf.Sftype == "SF_ThirdPartyIntegration");

        /// <summary>
        /// Query SS sui sf SF_Audio 
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetAudio(this Realm r) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_Audio");

        /// <summary>
        /// Query SS sui sf SS_Audio_Zone 
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetAudioZones(this Realm r) => GetAudio(r).Where(sf => sf.Sstype == "SS_Audio_Zone").OrderBy(sf => sf.Idsf);

        /// <summary>
        /// Query relizzazioni audio con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        /// <param name="realization"></param>
        private static IQueryable<SystemFunctionData> GetAudioRelizationByUid(Realm r, string realization, string uid) => GetAudio(r).Where(sf => sf.Sstype == realization && sf.Uid == uid);

        /// <summary>
        /// Query audio SF con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioByUid(Realm r, string uid) => GetAudio(r).Where(sf => sf.Uid == uid);

        /// <summary>
        /// Query sui sf SS_Audio_Zone con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioZoneByUid(Realm r, string uid) => GetAudioRelizationByUid(r, "SS_Audio_Zone", uid);

        /// <summary>
        /// Query SS sui sf SS_Audio_RadioFM con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioFmRadioByUid(Realm r, string uid) => GetAudioRelizationByUid(r, "SS_Audio_RadioFM", uid);

        /// <summary>
        /// Query SS sui sf SS_Audio_RCA con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioRCAByUid(Realm r, string uid) => GetAudioRelizationByUid(r, "SS_Audio_RCA", uid);

        /// <summary>
        /// Query SS sui sf SS_Audio_DockingStation con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioDockingStationByUid(Realm r, string uid) => GetAudioRelizationByUid(r, "SS_Audio_DockingStation", uid);

        /// <summary>
        /// Query SS sui sf SS_Audio_Bluetooth con matching per uid
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetAudioBluetoothByUid(Realm r, string uid) => GetAudioRelizationByUid(r, "SS_Audio_Bluetooth", uid);

        /// <summary>
        /// Query di recupero sorgenti audio
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetAvailableAudioSources(Realm r) => GetAudio(r).Where(sf => sf.Sstype == "SS_Audio_RadioFM" || sf.Sstype == "SS_Audio_RCA" || sf.Sstype == "SS_Audio_DockingStation" || sf.Sstype == "SS_Audio_Bluetooth");

        /// <summary>
        /// Query SS sui sf SS_Synoptic di tipo Audio
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetAudioSynoptics(Realm r) => GetAllSfData(r).Where(x => x.Sstype == "SS_Synoptic" && x.Sftype.Contains("Audio")).OrderBy(x => x.Idsf);

        /// <summary>
        /// Query sui preferiti per matching con figlio
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="parent">parent</param>
        public static IQueryable<FavouriteModel> GetFavouritesFor(this Realm r, string parent = null) => GetAllFavouriteModel(r).Where(f => f.ParentUniqueId == parent && f.PlantUid == DataManager.Instance.MainPlantUid).OrderBy(x => x.OrderView);

        /// <summary>
        /// Recupero i preferiti di tipo 'Piastra'
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<FavouriteModel> GetFavouritesOfPlates(Realm r) => GetAllFavouriteModel(r).Where(
            f => f.ParentUniqueId != null && f.PlantUid == DataManager.Instance.MainPlantUid).OrderBy(x => x.OrderView);

        /// <summary>
        /// Metodo che fornisce le espressioni di query per il recupero di oggettio IQ in base agli item associati ad un preferito
        /// </summary>
        /// <param name="parent">parent</param>
        public static List<Expression<Func<Realm, IQueryable<RealmObject>>>> GetFavouritesItemsQueries(string parent)
        {
            // This method opens its own Realm and disposes it before returning. The returned
            // expressions therefore take a Realm parameter rather than capturing this instance,
            // and each caller runs them against its own open Realm.
            Realm realm = ByMeRealmProvider.GetRealm();
            // The favourites are copied to a list before the loop, so the loop does not read a
            // live query while expressions are being built. Any values the expressions need are
            // taken out of the models into plain locals.
            List<FavouriteModel> models1 = GetFavouritesFor(realm, parent).ToList();
            // The result holds one query expression per favourite that could be resolved.
            // Favourites whose UniqueId cannot be used add nothing, so the list can be shorter
            // than the favourites list, or empty.
            List<Expression<Func<Realm, IQueryable<RealmObject>>>> q = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>();

            // Expressions are added in the favourites' OrderView order, which GetFavouritesFor
            // applies.
            foreach (FavouriteModel m in models1)
            {

                // The three energy aggregator categories are tested first. Because this is an
                // else-if chain, the IsSfAggregator branch never sees them, and they always use
                // GetEnergyAggregators.
                if (m.ItemsCategory == Constants.ItemsCategory.AggregatoreElettricità
                    || m.ItemsCategory == Constants.ItemsCategory.AggregatoreGas
                    || m.ItemsCategory == Constants.ItemsCategory.AggregatoreAcqua)
                {
                    // For aggregators, UniqueId holds the numeric aggregator category. If it does
                    // not parse as an int, the favourite is skipped and no query is added.
                    if (int.TryParse(m.UniqueId, out var aggregatorId))
                    {
                        // aggregatorId is declared inside this iteration, so each lambda captures
                        // its own value and not the last value from the loop.
                        q.Add(r => GetEnergyAggregators(r).Where(agg => agg.AggregatorCategory == aggregatorId));
                    }
                }
                else if (m.ItemsCategory.IsSfAggregator())
                {
                    // Same rule as above: a non-numeric UniqueId adds no query.
                    if (int.TryParse(m.UniqueId, out var aggregatorId))
                    {
                        q.Add(r => GetAggregators(r).Where(agg => agg.AggregatorCategory == aggregatorId));
                    }
                }
                else if (m.ItemsCategory.IsVideoEntryPhone())
                {
                    // For video entry phones, UniqueId is the Idsf. If it does not parse, the
                    // favourite is skipped.
                    if (int.TryParse(m.UniqueId, out var idsf))
                    {
                        q.Add(r => GetAllVideoentryphone(r).Where(sf => sf.Idsf == idsf));
                    }
                }
                else if (m.ItemsCategory == Constants.ItemsCategory.Ambiente)
                {
                    // For ambients, UniqueId is the IdAmbient. A non-numeric value adds nothing.
                    if (int.TryParse(m.UniqueId, out var idAmbient))
                    {
                        q.Add(r => GetAmbients(r).Where(scn => scn.IdAmbient == idAmbient));
                    }
                }
                else if (m.ItemsCategory == Constants.ItemsCategory.Scenario)
                {
                    // For scenarios, UniqueId is the Idsf. A non-numeric value adds nothing.
                    if (int.TryParse(m.UniqueId, out var idsf))
                    {
                        // GetSceneries is called with true each time the expression runs, not once
                        // here.
                        q.Add(r => GetSceneries(r, true).Where(scn => scn.Idsf == idsf));
                    }
                }
                else
                {
                    // The id is copied into a local so the lambda captures only the string and not
                    // the Realm-managed favourite m. The favourite belongs to the Realm that is
                    // disposed below.
                    string uniqueId = string.Copy(m.UniqueId);
                    // Every other category is matched by Uid against all system functions. An
                    // unknown category still produces a query, which may return nothing.
                    q.Add(r => GetAllSfData(r).Where(sf => sf.Uid == uniqueId));
                }
            }

            // Disposal comes after the loop, because the loop reads properties of managed objects
            // from this Realm. The captured values stay usable afterwards.
            realm.TryDispose();

            return q;
        }

        /// <summary>
        /// Query relativa per la lista degli irrigation (sf ss)
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetIrrigations(this Realm r) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_Irrigation");

        /// <summary>
        /// Query per recuperare il singolo irrigation
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static SystemFunctionData GetIrrigation(Realm r, string uid) => GetAllSfData(r).FirstOrDefault(sf => sf.Sftype == "SF_Irrigation" && sf.Uid == uid);

        /// <summary>
        /// Query per recuperare il singolo irrigation come queryable
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static IQueryable<SystemFunctionData> GetIrrigationAsQueryable(Realm r, string uid) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_Irrigation" && sf.Uid == uid);

        /// <summary>
        /// Query relativa per la lista degli irrigation logic program (sf ss)
        /// </summary>
        /// <param name="r">Istanza del database</param>
        public static IQueryable<SystemFunctionData> GetIrrigationsLP(Realm r) => GetAllSfData(r).Where(sf => sf.Sftype == "SF_IrrigationLogicProgram");

        /// <summary>
        /// Query per recuperare il singolo irrigation program id come queryable
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="pid">Id dell'irrigation</param>
        public static IQueryable<SystemFunctionData> GetIrrigationLogicProgramByIdAsQueryable(Realm r, string pid)
        {
            // Every logic program is read so their states can be checked for the program id.
            IQueryable<SystemFunctionData> all = GetIrrigationsLP(r);

            // If no program has a matching state, idsf stays 0, and the returned query filters on
            // Idsf == 0.
            int idsf = 0;
            // The loop does not stop at the first match. If several programs carry the same pid,
            // the last one enumerated sets idsf.
            foreach (SystemFunctionData item in all)
            {
                // A program matches when any of its states is an SFE_State_ProgramId whose Value
                // equals pid exactly, compared as an ordinal string.
                if (item.States.Count(s => s.Sfetype == "SFE_State_ProgramId" && s.Value == pid) > 0)
                {
                    idsf = item.Idsf;
                }
            }

            // The result is returned as a queryable over all logic programs, filtered by the found
            // Idsf, so callers can keep composing or observing it.
            return all.Where(s => s.Idsf == idsf);
        }

        /// <summary>
        /// Metodo di recupero dei dati di programmazione
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="sfUid">Uid</param>
        public static IrrigationProgrammingData GetIrrigationProgramming(Realm r, string sfUid)
        {
            // The result is null when the irrigation or its settings state is missing.
            // GetIrrigationZonesCountById relies on this to return 0.
            IrrigationProgrammingData output = null;
            // The ?. covers an unknown sfUid, and FirstOrDefault covers an irrigation without an
            // SFE_State_ProgramSettings state. Either case gives null.
            StateSFData states = GetIrrigation(r, sfUid)?.States.FirstOrDefault(x => x.Sfetype == "SFE_State_ProgramSettings");
            // Only the first settings state is used if more than one exists.
            if (states != null)
            {
                // The raw state Value string is handed to IrrigationProgrammingData, which builds
                // the programming data from it.
                output = new IrrigationProgrammingData(states.Value);
            }
            // The zone count is derived from OutputsActivationPeriod.Count of this object. A null
            // output, or a null period list, yields 0 zones.
            return output;
        }

        /// <summary>
        /// Metodo di utilitá per recuperare il numero di zone per un impianto irrigazione (perché in base al modello il numero é differente)
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="uid">Uid</param>
        public static int GetIrrigationZonesCountById(Realm r, string uid) => GetIrrigationProgramming(r, uid)?.OutputsActivationPeriod?.Count ?? 0;

        /// <summary>
        /// Metodo di recupero dati calcolati dinamicamente
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="pid">Request Id dell'irrigation</param>
        public static SystemFunctionData GetIrrigationByProgramId(Realm r, string pid)
        {
            // Irrigations are enumerated and checked in memory. The first one with a matching
            // SFE_State_ProgramId wins.
            foreach (SystemFunctionData item in GetIrrigations(r))
            {
                if (item.States.Any(s => s.Sfetype == "SFE_State_ProgramId" && s.Value == pid))
                {
                    // This returns immediately, so later irrigations with the same pid are never
                    // considered. This differs from GetIrrigationLogicProgramByIdAsQueryable,
                    // where the last match wins.
                    return item;
                }
            }
            // Null is returned when no irrigation carries this pid, including when there are no
            // irrigations at all.
            return null;
        }

        /// <summary>
        /// Metodo di recupero dati calcolati dinamicamente
        /// </summary>
        /// <param name="r">Istanza del database</param>
        /// <param name="pid">Request Id dell'irrigation</param>
        public static SystemFunctionData GetIrrigationLPByProgramId(Realm r, string pid)
        {
            // This uses the same rule as GetIrrigationByProgramId, applied to logic programs: the
            // first program whose SFE_State_ProgramId equals pid is returned.
            foreach (SystemFunctionData item in GetIrrigationsLP(r))
            {
                if (item.States.Any(s => s.Sfetype == "SFE_State_ProgramId" && s.Value == pid))
                {
                    return item;
                }
            }
            // Null is returned when no logic program matches.
            return null;
        }
    }
}
