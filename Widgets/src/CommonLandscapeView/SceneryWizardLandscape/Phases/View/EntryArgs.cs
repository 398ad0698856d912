/*
 * Event argument type derived from EventArgs that holds one settable string.
 */
using System;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    public class EntryArgs : EventArgs
    {
        public string Text { get; set; }
    }
}
