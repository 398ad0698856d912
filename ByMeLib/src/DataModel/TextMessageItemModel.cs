/*
 * Stores one text message as a Realm object, with sender, digest, attachment, a long date value,
 * read flag and plant uid kept as persisted properties.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class TextMessageItemModel : RealmObject
    {
        #region PrimaryKeys
        /// <summary>
        /// Id is the Realm primary key, so each stored message needs its own distinct Id.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }
        #endregion
        [Preserve]
        public string From { get; set; }
        [Preserve]
        public string Digest { get; set; }
        [Preserve]
        public string Attachment { get; set; }
        [Preserve]
        public long Date { get; set; }
        [Preserve]
        public bool Read { get; set; }
        [Preserve]
        public int SenderId { get; set; }
        [Preserve]
        public string PlantUid { get; set; }
    }
}
