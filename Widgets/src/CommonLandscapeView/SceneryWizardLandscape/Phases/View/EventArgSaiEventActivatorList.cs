/*
 * Event data that pairs a SAI activator command string with a clicked flag; the constructor copies
 * both values unchanged into settable properties.
 */
using System;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    /// <inheritdoc />
    public class EventArgSaiEventActivatorList : EventArgs
    {
        public bool IsClicked { get; set; }
        public string SaiActivatorCommand { get; set; }

        public EventArgSaiEventActivatorList(string saiActivatorCommand, bool isClicked)
        {
            IsClicked = isClicked;
            SaiActivatorCommand = saiActivatorCommand;
        }
    }
}
