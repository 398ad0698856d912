/*
 * Realm record keyed by an integer Id that pairs an audio file name with an MD5 string.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class VoiceMailRealm : RealmObject
    {
        #region Properties
        [PrimaryKey]
        public int Id { get; set; }

        public string MD5 { get; set; }

        public string AudioFile { get; set; }

        #endregion
    }
}
