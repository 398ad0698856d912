using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// A scene activator of a gateway, with one command per element it reported.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SceneActivatorData : RealmObject
    {
        public int Idsf { get; set; }

        public string Sftype { get; set; }

        public string Sstype { get; set; }

        public string DictKey { get; set; }

        public string Name { get; set; }

        public string UuidGateway { get; set; }

        public IList<ActionCommand> Commands { get; } = new List<ActionCommand>();
    }
}
