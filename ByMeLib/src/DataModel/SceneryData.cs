/*
 * Defines the Realm-persisted scenario record and its activator entries. Computed members built
 * from the stored fields let the scenario serve as an ISystemFunctionData and an ILocalizeable.
 * The integer primary key Idsf also supplies the string Id and Uid that comparison uses. A copy
 * constructor builds a new instance from an existing one.
 */
using Realms;
using System;
using System.Collections.Generic;
using ExpressMapper.Extensions;

using Newtonsoft.Json.Linq;

using System.Reactive;
using ExpressMapper;
using ByMeLib.DataModel;
using Xamarin.Forms;
using ByMeLib;
namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class SceneryData : RealmObject, ISystemFunctionData, ILocalizeable
    {
        [PrimaryKey]
        [Preserve]
        public int Idsf { get; set; }

        [Preserve]
        public string Sftype { get; set; }

        [Preserve]
        public string Sstype { get; set; }

        [Preserve]
        public string Name { get; set; }

        [Preserve]
        public string DictKey { get; set; }
        [Preserve]
        public int? IdAmbient { get; set; }
        [Preserve]
        public string UuidGateway { get; set; }
        [Preserve]
        public IList<string> Sflist { get; }

        [Preserve]
        public IList<SceneryActivator> Activatorlist { get; }

        [Preserve]
        public IList<ActionCommand> Commands { get; }

        [Preserve]
        public bool IsLocked { get; set; }

        [Preserve]
        public SceneryData()
        {
        }
        

        public SceneryData(SceneryData sceneryData)
        {
            this.Idsf = sceneryData.Idsf;
            this.Sftype = sceneryData.Sftype;
            this.Sstype = sceneryData.Sstype;
            this.Name = sceneryData.Name;
            this.DictKey = sceneryData.DictKey;
            this.IdAmbient = sceneryData.IdAmbient;
            this.UuidGateway = sceneryData.UuidGateway;
            // Sflist and Activatorlist take the source's list references, so both objects share
            // those lists. Commands instead goes through an ExpressMapper Map call.
            this.Sflist = sceneryData.Sflist;
            this.Activatorlist = sceneryData.Activatorlist;
            this.Commands = sceneryData.Commands.Map<IList<ActionCommand>, IList<ActionCommand>>();
            this.IsLocked = sceneryData.IsLocked;
        }

        /// <summary>
        /// Uid comes from Id, which is Idsf as a decimal string, so Idsf 42 gives Uid "42".
        /// </summary>
        public string Uid => this.Id;

        /// <summary>
        /// Realm does not store this property. Reads always give false, and the setter discards its
        /// value.
        /// </summary>
        [Ignored]
        public bool PopForwardLevel { get => false; set { } }

        public Constants.ItemsCategory Category => Constants.ItemsCategory.Scenario;

        /// <summary>
        /// The interface member forwards to the persisted Commands list.
        /// </summary>
        IList<ActionCommand> ISystemFunction.Commands => this.Commands;

        /// <summary>
        /// Only tests Uid equality. Any two different Uids give -1 in either order, and equal Uids
        /// give 0.
        /// </summary>
        public int CompareTo(ISystemFunction that)
        {
            if (this.Uid != that.Uid) return -1;
            if (this.Uid == that.Uid) return 0;
            return 1;
        }

        public string GatewayUid => this.UuidGateway;

        public string Id => this.Idsf.ToString();

        /// <summary>
        /// Each read returns a new empty list, so anything added to it is not kept.
        /// </summary>
        public IList<StateSFData> States => new List<StateSFData>();

        public string SubCategory => this.Sstype;
    }

    [Preserve]
    public class SceneryActivator : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public string Key { get; set; }
        [Preserve]
        public int Idsf { get; set; }
        [Preserve]
        public string Sfetype { get; set; }
        [Preserve]
        public SceneryActivator()
        {
            // Each activator gets its own GUID key at construction.
            Key = Guid.NewGuid().ToString();
        }
    }
}
