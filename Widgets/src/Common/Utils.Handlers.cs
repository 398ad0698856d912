using System.Collections.Generic;
using static ByMeLib.Constants;

namespace Widgets.Common
{
    public static partial class Utils
    {
        /// <summary>
        /// The tap handlers registered by category; pages that host tiles of several categories
        /// (the ambient view) hand a tap to the handler of the tile's category.
        /// </summary>
        public static IDictionary<ItemsCategory, Handler> HandlerMap { get; } = new Dictionary<ItemsCategory, Handler>();
    }
}
