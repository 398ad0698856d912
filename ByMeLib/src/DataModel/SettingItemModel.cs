/*
 * Persists one settings menu entry as a Realm object whose primary key is the int value of a
 * Constants.ItemsCategory, and stores an item type and an ordering number as ints too. It
 * implements ISystemFunction by deriving Id and Category from that key and by returning empty or
 * fixed values for commands, states, gateway and subcategory. PopForwardLevel is computed from the
 * category rather than stored, and the nested RealmHelper writes the two non-key ints into the
 * store.
 */
using System.Collections.Generic;
using Comm.Log;
using Realms;

// ReSharper disable once CheckNamespace

namespace ByMeLib.DataModel
{
    [Realms.Preserve(AllMembers = true)]
    [Woven(typeof(SettingItemModel.RealmHelper))]
    public class SettingItemModel : RealmObject, ISystemFunction
    {
        public SettingItemModel()
        {

        }

        /// <summary>
        /// Enums are stored as their int values; settingItemType falls back to Plant when omitted.
        /// </summary>
        public SettingItemModel(Constants.ItemsCategory category, int orderParameter, SettingItemType settingItemType = ByMeLib.DataModel.SettingItemType.Plant)
        {
            SettingCategory = (int) category;
            SettingItemType = (int) settingItemType;
            OrderParameter = orderParameter;
        }

        /// <summary>
        /// Copies only the three stored ints, since the other members are computed.
        /// </summary>
        public SettingItemModel(SettingItemModel s)
        {
            SettingCategory = s.SettingCategory;
            SettingItemType = s.SettingItemType;
            OrderParameter = s.OrderParameter;
        }

        [PrimaryKey]
        public int SettingCategory { get; set; }

        public int SettingItemType { get; set; }

        public int OrderParameter { get; set; }

        public string Uid => Id;

        /// <summary>
        /// Decimal text of the key, so SettingCategory 7 gives Id "7"; Uid repeats it.
        /// </summary>
        public string Id => SettingCategory.ToString();

        public Constants.ItemsCategory Category => (Constants.ItemsCategory) SettingCategory;

        /// <summary>
        /// Builds a new empty list on each read, so items added to it are not kept.
        /// </summary>
        public IList<ActionCommand> Commands => new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public string GatewayUid => "";

        public string SubCategory => "";


        /// <summary>
        /// Marked Ignored so Realm does not store it; it is worked out from SettingCategory on each
        /// read.
        /// </summary>
        [Ignored]
        public bool PopForwardLevel
        {
            get
            {
                // The eleven option categories listed return false; any other value, including
                // ones outside the listed names, returns true.
                switch ((Constants.ItemsCategory) SettingCategory)
                {
                    case Constants.ItemsCategory.SceneryOptions:
                    case Constants.ItemsCategory.GestioneUtentiEPermessi:
                    case Constants.ItemsCategory.GeneralOptions:
                    case Constants.ItemsCategory.AlarmOptions:
                    case Constants.ItemsCategory.CameraOptions:
                    case Constants.ItemsCategory.ClimaOptions:
                    case Constants.ItemsCategory.SensoriOptions:
                    case Constants.ItemsCategory.SettingsProgrammiLogici:
                    case Constants.ItemsCategory.IrrigationOptions:
                    case Constants.ItemsCategory.ThirdPartyIntegration:
                    case Constants.ItemsCategory.NotificationOptions:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public int CompareTo(ISystemFunction other)
        {
            // Result is -1 when the Uids differ and 0 when they match.
            if (Uid != other.Uid)
            {
                return -1;
            }

            if (Uid != other.Uid) return 1;
            return 0;
        }

        class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public void CopyToRealm(RealmObjectBase instance, bool update, bool skipDefaults)
            {
                var that = (SettingItemModel)instance;


                // Zero is treated as the default for these ints, so with skipDefaults an
                // OrderParameter of 0 is not written while 3 is. SettingCategory is the key and is
                // not written here.
                if (!skipDefaults || that.SettingItemType != 0)
                {
                    that.SettingItemType = that.SettingItemType;
                }
                if (!skipDefaults || that.OrderParameter != 0)
                {
                    that.OrderParameter = that.OrderParameter;
                }                
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var that = (SettingItemModel)instance;
                // The int key is returned boxed as object, and the method reports success.
                value = that.SettingCategory;
                return true;
            }

            public RealmObjectBase CreateInstance()
            {
                return new SettingItemModel();
            }
        }
    }
}
