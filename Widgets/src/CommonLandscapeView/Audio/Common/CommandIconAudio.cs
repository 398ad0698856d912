/*
 * Plain data holder describing one audio command icon and the int-argument handler it invokes.
 */
using System;
namespace Widgets.CommonLandscapeView.Audio.Common
{
    public class CommandIconAudio
    {
        public string IconSVG { get; set; }
        public string Title { get; set; }
        public EventHandler<int> Command { get; set; }
        public int Index { get; set; }
        public bool Selected { get; set; }
    }
}
