/*
 * Persists a grouping entry in Realm and exposes it as an ISystemFunction. The primary key is the
 * category number, so at most one aggregator per category value can be stored. Its Id and Uid are
 * a generated id string.
 */
using System;
using System.Collections.Generic;

using Realms;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class AggregatorModel : RealmObject, ISystemFunction, IPlantObject, IComparable<ISystemFunction>
    {
        [PrimaryKey]
        [Preserve]
        public int AggregatorCategory { get; set; }

        [Preserve]
        public int ItemsCount { get; set; }

        [Preserve]
        public int ItemsCountForSubAggregators { get; set; }

        [Preserve]
        public string AggregatorId { get; set; }

        [Preserve]
        public int OrderParameter { get; set; }

        [Preserve]
        public AggregatorModel() { }

        public AggregatorModel(Constants.ItemsCategory category, int order)
        {
            // Format "N" gives 32 hex digits with no hyphens. Each call of this constructor makes
            // a new id, while the parameterless one leaves AggregatorId null.
            this.AggregatorId = Guid.NewGuid().ToString("N");
            this.AggregatorCategory = (int)category;
            this.OrderParameter = order;
        }

        public string Id => AggregatorId;

        public string Uid => Id;

        [Ignored]
        public bool PopForwardLevel => false;

        /// <summary>
        /// Casts the stored int back to the enum; a number the enum does not define passes through
        /// unchecked.
        /// </summary>
        public Constants.ItemsCategory Category => (Constants.ItemsCategory)AggregatorCategory;

        public IList<ActionCommand> Commands => new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public string GatewayUid => null;

        public string SubCategory => null;

        public int CompareTo(ISystemFunction other)
        {
            // Equality test only: 0 for the same uid, -1 otherwise.
            return Uid == other.Uid ? 0 : -1;
        }
    }
}
