/*
 * Routes a clicked favourite tile to the first of seven registered behaviours whose CanDoAction
 * accepts it. If none accepts it, only a warning is logged.
 */
using System.Collections.Generic;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.IconWidget.ViewModels;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Favourite Behaviors
    /// </summary>
    public static class FavouriteBehaviors
    {
        #region Private Members
        /// <summary>
        /// Behaviors List
        /// </summary>
        static readonly List<IBehavior> List;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor of Favourite Behavior class
        /// </summary>
        static FavouriteBehaviors()
        {
            // The list is built once, in the static constructor, and every call shares these
            // instances.
            List = new List<IBehavior>();
            List.Add(new LightBehavior());
            List.Add(new ShuttersBehavior());
            // IsScenario is never set here, so it stays false and favourite climas open without
            // the scenario event relay.
            List.Add(new ClimaBehaviour());
            List.Add(new ActuatorsBehavior());
            List.Add(new AudioBehavior());
            List.Add(new AccessBehaviour());
            List.Add(new ActuatorAutomationBehaviour());
        }
        #endregion
        #region Public Methods>
        /// <summary>
        /// Execute Behavior
        /// </summary>
        /// <param name="item"></param>
        public static void ExecuteBehavior(IconWidgetViewModel item)
        {
            EventArgsItemClicked selected = new EventArgsItemClicked(item);
            // Find stops at the first match, so the order of registration decides which behaviour
            // wins if categories overlap.
            var found = List.Find(behavior => behavior.CanDoAction(selected));
            if (found != null)
            {
                found.DoAction(selected);
                return;
            }

            // When no behaviour matches, the click has no effect other than this warning.
            LogBroker.Instance.TraceWarning($"Favourites: Cannot find a behaviour for {item.Model.Uid} of category {item.Model.Category}");
        }
        #endregion
    }
}
