/*
 * Realm-stored record holding one string Uuid, with no primary key.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class SerialNumber : RealmObject
    {
        public string Uuid { get; set; }
    }
}
