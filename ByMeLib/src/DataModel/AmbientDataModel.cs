/*
 * Persists an ambient in Realm, keyed by IdAmbient, with a parent id and a list of child ids. It
 * is exposed as an ISystemFunction in the Ambiente category whose Id and Uid are the key as text.
 * The copy constructor builds an unmanaged instance from another ambient, taking the child list
 * through ExpressMapper.
 */
using System;
using System.Collections.Generic;

using Realms;

using ExpressMapper.Extensions;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class AmbientDataModel : RealmObject, ISystemFunction, IPlantObject, IComparable<ISystemFunction>, ILocalizeable
    {
        [PrimaryKey]
        [Preserve]
        public int IdAmbient { get; set; }
        
        [Preserve]
        public string Name { get; set; }
        
        [Preserve]
        public string DictKey { get; set; }
        
        [Preserve]
        public string Hash { get; set; }

        [Preserve]
        public int IdParent { get; set; }
        
        [Preserve]
        public string UuidGateway { get; set; }

        [Preserve]
        public IList<int> ChildrenAmbient { get; }

        [Preserve]
        public AmbientDataModel()
        {
            // IdAmbient is explicitly set to 0, the same as the int default.
            IdAmbient = 0;
        }

        public AmbientDataModel(AmbientDataModel ambient)
        {
            IdAmbient = ambient.IdAmbient;
            Name = ambient.Name;
            DictKey = ambient.DictKey;
            Hash = ambient.Hash;
            IdParent = ambient.IdParent;
            UuidGateway = ambient.UuidGateway;
            // ChildrenAmbient has only a getter, so it can be assigned only in a constructor. Here
            // it is filled from ExpressMapper's Map of the source list.
            ChildrenAmbient = ambient.ChildrenAmbient.Map<IList<int>, IList<int>>();
        }

        /// <summary>
        /// The setter ignores its value, and the getter always returns true.
        /// </summary>
        public bool PopForwardLevel
        {
            get { return true; }
            set { }
        }

        public string Uid => Id;

        public Constants.ItemsCategory Category => Constants.ItemsCategory.Ambiente;

        /// <summary>
        /// The decimal text of IdAmbient, for example 12 gives "12". Uid returns the same string.
        /// </summary>
        public string Id => IdAmbient.ToString();

        public string GatewayUid => UuidGateway;

        public string SubCategory => null;

        public IList<ActionCommand> Commands => new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public int CompareTo(ISystemFunction other)
        {
            // Equality test only: 0 for the same uid, -1 otherwise.
            return Uid == other.Uid ? 0 : -1;
        }
    }
}
