/*
 * Event data for an activator interaction: the activator's id, a physical button type, a clicked
 * flag and a selected-item count. The constructor sets all four, and each property stays publicly
 * settable afterwards.
 */
using System;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    public class EventArgsActivatorList : EventArgs
    {
        public int ActivatorId { get; set; }
        public PhysicButtonType PhysicButtonType { get; set; }
        public bool IsClicked { get; set; }
        public int ListSelectedItemCount { get; set; }

        public EventArgsActivatorList(int activatorId, PhysicButtonType physicButtonType, bool isClicked, int listSelectedItemCount)
        {
            ActivatorId = activatorId;
            PhysicButtonType = physicButtonType;
            IsClicked = isClicked;
            ListSelectedItemCount = listSelectedItemCount;
        }
    }
}
