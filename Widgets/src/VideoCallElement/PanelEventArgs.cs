/*
 * Event data telling whether a panel is open and whether the setting panel was clicked, which is
 * false unless given.
 */
using System;

namespace Widgets.VideoCallElement
{
    public class PanelEventArgs : EventArgs
    {
        public bool IsSettingPanelClicked { get; set; }
        public bool IsPanelOpen { get; set; }

        public PanelEventArgs(bool isPanelOpen, bool isSettingPanelClicked = false)
        {
            IsPanelOpen = isPanelOpen;
            IsSettingPanelClicked = isSettingPanelClicked;
        }
    }
}
