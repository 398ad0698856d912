/*
 * Carries the data of a SAI activator list event: which activator was acted on, its button type,
 * whether it is now clicked and how many list items are selected.
 */
using System;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
   /// <inheritdoc />
   public class EventArgSaiActivatorList : EventArgs
    {
        public int ActivatorId { get; set; }
        public SaiActivatorButtonType SaiActivatorButtonType { get; set; }
        public bool IsClicked { get; set; }
        public int ListSelectedItemCount { get; set; }
        /// <summary>
        /// Copies each argument into its settable property without checking it, so handlers can
        /// still change the values later.
        /// </summary>
        public EventArgSaiActivatorList(int activatorId, SaiActivatorButtonType saiActivatorButtonType, bool isClicked, int listSelectedItemCount)
        {
            ActivatorId = activatorId;
            SaiActivatorButtonType = saiActivatorButtonType;
            IsClicked = isClicked;
            ListSelectedItemCount = listSelectedItemCount;
        }
    }
}
