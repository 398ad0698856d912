using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// A scene activator of a gateway, with one command per element it reported.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SceneActivatorData : RealmObject, ISystemFunctionData, ILocalizeable
    {
        public int Idsf { get; set; }

        public string Sftype { get; set; }

        public string Sstype { get; set; }

        public string DictKey { get; set; }

        public string Name { get; set; }

        public string UuidGateway { get; set; }

        public int? IdAmbient { get; set; }

        public IList<ActionCommand> Commands { get; } = new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public string Uid => UuidGateway + "-" + Idsf;

        public string Id => Idsf.ToString();

        public string GatewayUid => UuidGateway;

        public Constants.ItemsCategory Category => Constants.ItemsCategory.Scenario;

        public string SubCategory => Sstype;

        [Ignored]
        public bool PopForwardLevel => false;

        /// <summary>The activator's name as the lists show it, in the current language.</summary>
        [Ignored]
        public string Title => this.TryGetLocalizedName();

        public int CompareTo(ISystemFunction other) => Uid == other.Uid ? 0 : -1;
    }
}
