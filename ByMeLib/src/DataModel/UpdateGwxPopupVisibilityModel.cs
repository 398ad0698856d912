/*
 * Persists a ShowPopup flag in Realm, with one record per GwxUid, which serves as the primary key.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class UpdateGwxPopupVisibilityModel : RealmObject
    {
        #region PrimaryKeys
        [PrimaryKey]
        [Preserve]
        public string GwxUid { get; set; }
        #endregion

        [Preserve]
        public bool ShowPopup { get; set; }
    }
}
