using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>A scenery the gateway listed, by its scene id; kept but flagged once the gateway no longer lists it.</summary>
    public class Scene : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string Name { get; set; }

        public bool IsInvalidated { get; set; }
    }

    /// <summary>An offer a gateway listed for a source, under its parent offer.</summary>
    public class OfferData : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string Name { get; set; }

        public string Source { get; set; }

        public string ParentUid { get; set; }
    }

    /// <summary>How the scenes-and-macros list shows groups after a refresh.</summary>
    public static class SceneAndMacro
    {
        public static bool CollapsedWithChildren { get; private set; }

        public static void Reset(bool collapsedWithChildren) => CollapsedWithChildren = collapsedWithChildren;
    }
}
