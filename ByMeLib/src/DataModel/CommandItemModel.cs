/*
 * Stores a command category with its ordering value in Realm and exposes it through
 * ISystemFunction. The category number is the primary key, so each category is stored at most
 * once. Gateway and sub-category always return null, and commands and states return empty lists.
 */
using Comm.Common;
using Realms;
using System.Collections.Generic;
using System.ComponentModel;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class CommandItemModel : RealmObject, ISystemFunction
    {
        [PrimaryKey]
        public int CommandCategory { get; set; }
        public int OrderParameter { get; set; }

        [Preserve]
        public CommandItemModel() { }

        public CommandItemModel(Constants.ItemsCategory category, int order)
        {
            CommandCategory = (int)category;
            OrderParameter = order;
        }

        public string Uid
        {
            get { return Id; }
        }

        [Ignored]
        public bool PopForwardLevel
        {
            get { return false; }
        }

        public Constants.ItemsCategory Category
        {
            get
            {
                return (Constants.ItemsCategory)CommandCategory;
            }
        }

        /// <summary>
        /// Decimal text of the category number, so category value 3 gives "3". Uid returns this
        /// same string.
        /// </summary>
        public string Id
        {
            get
            {
                return CommandCategory.ToString();
            }
        }

        public string GatewayUid
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Each read builds a new empty list, so anything added to it is not kept.
        /// </summary>
        public IList<ActionCommand> Commands { get { return new List<ActionCommand>(); } }

        public IList<StateSFData> States { get { return new List<StateSFData>(); } }

        public string SubCategory { get { return null; } }

        /// <summary>
        /// Returns 0 when the Uids match and -1 otherwise, which makes this an equality test rather
        /// than an ordering.
        /// </summary>
        public int CompareTo(ISystemFunction other)
        {
            if (Uid == other.Uid)
            {
                return 0;
            }
            return -1;
        }
    }
}
