/*
 * Event data for a Videoentryphone activator button: its id, command text, button type and whether
 * it was clicked, all set by the constructor but still publicly settable afterwards.
 */
using System;
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    public class EventArgVideoentryphoneActivatorList:EventArgs
    {
        public int ActivatorId { get; set; }
        public String ActivatorCommand { get; set; }
        public ViewModel.VideoentryphoneButtonType VideoentryphoneButtonType { get; set; }
        public Boolean IsClicked { get; set; }

        public EventArgVideoentryphoneActivatorList(int activatorId, String activatorCommand,
            ViewModel.VideoentryphoneButtonType videoentryphoneButtonType, Boolean isClicked)
        {
            ActivatorId = activatorId;
            ActivatorCommand = activatorCommand;
            VideoentryphoneButtonType = videoentryphoneButtonType;
            IsClicked = isClicked;
        }
    }
}
