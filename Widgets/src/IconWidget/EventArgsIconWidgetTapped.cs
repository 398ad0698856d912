using System;
using ByMeLib.DataModel;

namespace Widgets.IconWidget
{
    /// <summary>
    /// An icon widget was tapped; carries the tapped view.
    /// </summary>
    public class EventArgsIconWidgetTapped : EventArgs
    {
        public IconWidgetView TappedIcon { get; }

        /// <summary>
        /// The function shown by the tapped icon when it was tapped.
        /// </summary>
        public ISystemFunction TappedSf { get; }

        public EventArgsIconWidgetTapped(IconWidgetView tappedIcon)
        {
            TappedIcon = tappedIcon;
            TappedSf = tappedIcon?.ViewModel?.Model;
        }
    }
}
