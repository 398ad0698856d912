using System;

namespace Widgets.IconWidget
{
    /// <summary>
    /// An icon widget was tapped; carries the tapped view.
    /// </summary>
    public class EventArgsIconWidgetTapped : EventArgs
    {
        public IconWidgetView TappedIcon { get; }

        public EventArgsIconWidgetTapped(IconWidgetView tappedIcon)
        {
            TappedIcon = tappedIcon;
        }
    }
}
