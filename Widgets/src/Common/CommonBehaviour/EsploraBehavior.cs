/*
 * Handles the explore tile by pushing a navigation token whose lists are deferred Realm query
 * expressions rather than results. The left side lists the home items. The right side combines the
 * aggregator and top-level ambient queries from GetComandaBehaviorRightItemsWithoutSFs with the
 * scenarios, system functions and cameras queried for ambient id 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.NavigationManager;
using Realms;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Esplora Behavior
    /// </summary>
    public class EsploraBehavior: IBehavior
    {
        #region Public Events
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        #endregion
        #region Public Methods
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return args.ClickedItem.Model.Category == ItemsCategory.Esplora;
        }

        /// <summary>
        /// Do Action
        /// </summary>
        /// <param name="args"></param>
        public void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            // Expressions are stored, not run, so the token can evaluate them against whatever
            // Realm its consumer supplies.
            var mainAmbients = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>();
            mainAmbients.Add(r => Queries.GetHomeLeftItems(r));

            // The helper returns a fresh list, so appending to it here does not affect other
            // callers.
            var rightItems = GetComandaBehaviorRightItemsWithoutSFs();
            // Ambient id 0 is passed to the three ambient-scoped queries.
            rightItems.Add(r => Queries.GetSceneriesByIdAmbient(r, 0));
            rightItems.Add(r => Queries.GetSFItemsWithAmbientID(r, 0));
            rightItems.Add(r => Queries.GetAllCameraVideoentryphoneByAmbient(r, 0));

            var navigation = new NavigationToken(item.Model,
                                                 item.Title,
                                                 leftItems: mainAmbients,
                                                 rightItems: rightItems);
            // Add to journey ...
            NavigationManager.Instance.Push(navigation);
        }

        #endregion

        #region Public & Internal Methods 

        /// <summary>
        /// Builds a new list on each call with two queries: aggregators whose AggregatorCategory is
        /// 51, and ambients. System-function items are left for the caller to add.
        /// </summary>
        public static List<Expression<Func<Realm, IQueryable<RealmObject>>>>
            GetComandaBehaviorRightItemsWithoutSFs()
        {
            var rightItems = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>();

            // Command aggregators
            rightItems.Add(
                r => Queries.GetAggregators(r).Where(a => a.AggregatorCategory == 51));

            // Top-level ambients
            rightItems.Add(
                r => Queries.GetAmbients(r).Where(a => (a.IdParent == 0) && ((a.IdAmbient != 0) && (a.IdAmbient > 0))));

            return rightItems;
        }

        #endregion
    }
}
