/*
 * Read-only event arguments that report whether an SD card is mounted and the card's path. Both
 * values are set only through the constructor, with the mounted flag first.
 */
using System;

namespace Widgets
{
    public class SdCardEventArgs : EventArgs
    {
        public string Path { get; }

        public bool IsMounted { get; }

        public SdCardEventArgs(bool isMounted, string path)
        {
            Path = path;
            IsMounted = isMounted;
        }
    }
}
