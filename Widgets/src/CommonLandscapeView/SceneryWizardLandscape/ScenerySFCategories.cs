/*
 * Builds Realm queries over SystemFunctionData for the categories a scenery may use. A fixed
 * allow-list gates each request, and a dictionary maps every allowed category to a base query and
 * an optional extra predicate on Sstype. Both public methods read the same dictionary entry. They
 * keep only items whose UuidGateway matches the current gateway id, drop items whose Sstype
 * contains "synoptic" in any letter case, and then apply the category predicate if there is one.
 * GetQueryBySceneryCategory returns the composed query without running it, while
 * AnyBySceneryCategory runs it only to test whether it has at least one match.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape
{
    using Comm.Log;
    using ByMeLib;
    using static ByMeLib.Constants;
    using ByMeLib.DataModel;
    using ByMeLib.Database;
    using ByMeLib.ExtensionsAndUtils;
    using Realms;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Classe di supporto per la gestione delle categorie consentite in Scenario.
    /// </summary>
    public static class ScenerySFCategories
    {
        /// <summary>
        /// Restituisce la lista delle categorie consentite per lo Scenario.
        /// </summary>
        /// <value>The scenery categories allowed.</value>
        public static List<ItemsCategory> SceneryCategoriesAllowed { get; } = new List<ItemsCategory>
        {
            ItemsCategory.AggregatoreLuci,
            ItemsCategory.AggregatoreTapparelle,
            ItemsCategory.AggregatoreClima,
            ItemsCategory.AggregatorActuatorsVarious,
            ItemsCategory.AggregatoriMultimedia,
            ItemsCategory.AggregatoriAccess,
        };

        /// <summary>
        /// Dizionario che associa ogni categoria consentita alla relativa query e un eventuale filtro.
        /// </summary>
        /// <value>The scenery categories data.</value>
        private static Dictionary<ItemsCategory, (Func<Realm, IQueryable<SystemFunctionData>>, Expression<Func<SystemFunctionData, bool>>)> SceneryCategoriesData { get; } =
            new Dictionary<ItemsCategory, (Func<Realm, IQueryable<SystemFunctionData>>, Expression<Func<SystemFunctionData, bool>>)>
            {
                { ItemsCategory.AggregatoreLuci, (r => r.GetLights(), null) },
                { ItemsCategory.AggregatoreTapparelle, (r => r.GetShutters(), null) },
                { ItemsCategory.AggregatoreClima, (r => r.GetClimas(), sf => sf.Sstype == "SS_Clima_Control" || sf.Sstype == "SS_Clima_Zone") },
                {
                    // This entry is an exclusion filter: all automations are kept except the three
                    // timer types and the technical alarm, so any other Sstype, including one not
                    // listed anywhere, passes.
                    ItemsCategory.AggregatorActuatorsVarious,
                    (r => r.GetAutomations(),
                    sf => sf.Sstype != "SS_Automation_TimerWeekly" &&
                          sf.Sstype != "SS_Automation_TimerPeriodic" &&
                          sf.Sstype != "SS_Automation_TimerAstronomic" &&
                          sf.Sstype != "SS_Automation_TechnicalAlarm")
                },
                { ItemsCategory.AggregatoriMultimedia, (r => r.GetAudio(), sf => sf.Sstype == "SS_Audio_Zone") },
                { ItemsCategory.AggregatoriAccess, (r => r.GetAccesses(), sf => sf.Sstype == "SS_Access_Gate" || sf.Sstype == "SS_Access_DoorWindow") },
            };

        /// <summary>
        /// Filtro per escludere i sinottici KNX.
        /// </summary>
        private static readonly Expression<Func<SystemFunctionData, bool>> _isNotKnx = sf =>
                                        !sf.Sstype.Contains("synoptic", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Restituisce la query di SystemFunctionData filtrata per una certa categoria dello Scenario.
        /// Tutte le funzioni vengono filtrate per il gateway attualmente connesso.
        /// </summary>
        /// <param name="r">Il Realm</param>
        /// <param name="category">La categoria richiesta</param>
        /// <returns>la query</returns>
        public static IQueryable<SystemFunctionData> GetQueryBySceneryCategory(Realm r, ItemsCategory category)
        {
            // The allow-list is checked before the dictionary indexer, which would throw
            // KeyNotFoundException for a category it does not contain.
            if (!ScenerySFCategories.SceneryCategoriesAllowed.Contains(category))
            {
                LogBroker.Instance.TraceError(string.Format("category not allowed! (category: {0})", category));
                // An empty in-memory queryable lets callers chain LINQ or enumerate without a null
                // check, though it is not backed by the Realm.
                return Enumerable.Empty<SystemFunctionData>().AsQueryable();
            }

            // Item1 builds the base query from the Realm passed in. Item2 is the optional
            // predicate, which is null for lights and shutters.
            var query = ScenerySFCategories.SceneryCategoriesData[category].Item1;
            var filter = ScenerySFCategories.SceneryCategoriesData[category].Item2;
            // The id is read once per call and captured by the gateway lambda below, so the query
            // compares against the value current at this call.
            var gwId = ByMeLibUtils.GetP378AgDuid();
            if (filter != null)
            {
                // Chained Where calls combine as AND. For example, a climate item with Sstype
                // "SS_Clima_Zone" on this gateway passes, while the same item on another gateway
                // is dropped at the first Where.
                return query(r).Where(sf => sf.UuidGateway == gwId).Where(ScenerySFCategories._isNotKnx).Where(filter);
            }
            else
            {
                // With no category predicate, every base-query result on this gateway that is not
                // synoptic is kept.
                return query(r).Where(sf => sf.UuidGateway == gwId).Where(ScenerySFCategories._isNotKnx);
            }
        }

        /// <summary>
        /// Uses the same composition as GetQueryBySceneryCategory but returns only whether anything
        /// matches. A disallowed category yields false and, unlike the query method, logs nothing.
        /// </summary>
        public static bool AnyBySceneryCategory(Realm r, ItemsCategory category)
        {
            if (!ScenerySFCategories.SceneryCategoriesAllowed.Contains(category))
            {
                return false;
            }

            var query = ScenerySFCategories.SceneryCategoriesData[category].Item1;
            var filter = ScenerySFCategories.SceneryCategoriesData[category].Item2;
            var gwId = ByMeLibUtils.GetP378AgDuid();
            if (filter != null)
            {
                // Any() runs the query at once, unlike the deferred query that
                // GetQueryBySceneryCategory returns.
                return query(r).Where(sf => sf.UuidGateway == gwId).Where(ScenerySFCategories._isNotKnx).Where(filter).Any();
            }
            else
            {
                return query(r).Where(sf => sf.UuidGateway == gwId).Where(ScenerySFCategories._isNotKnx).Any();
            }
        }
    }
}
