/*
 * Realm record holding an image's bytes and opacity, keyed by a string uid.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class BackgroundImage : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }
        public byte[] Image { get; set; }
        public double Opacity { get; set; }

    }
}
