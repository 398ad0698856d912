/*
 * Carries the items category whose stream an invalidation event concerns.
 */
using System;

namespace ByMeLib.DataModel
{
    public class InvalidateStreamEventArgs : EventArgs
    {
        public Constants.ItemsCategory Category { get; set; }
    }
}
