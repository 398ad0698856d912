using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// The value of one element (Sfetype) of a system function, as the gateway last reported it.
    /// Uid is "{gateway}-{idsf}-{sfetype}".
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StateSFData : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public int? Idsf { get; set; }

        public string Sfetype { get; set; }

        public string Value { get; set; }

        public bool? Enable { get; set; }
    }
}
