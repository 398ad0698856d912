/*
 * Event arguments carrying a path and whether it is mounted, both set once in the constructor and
 * read-only afterwards.
 */
using System;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils
{
    public class MediaArgs : EventArgs
    {
        public string Path { get; }

        public bool IsMounted { get; }

        public MediaArgs(bool isMounted, string path)
        {
            Path = path;
            IsMounted = isMounted;
        }
    }
}
