/*
 * Realm-persisted record, keyed by a unique Uid string, holding integer on and off modality codes
 * along with an Idsf number and a gateway identifier.
 */
using Realms;
using Comm.Common;

namespace ByMeLib.DataModel
{
    [Preserve (AllMembers = true)]
    public class ClimaOnOffModalityData : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }
        public int Idsf { get; set; }
        public string UuidGateway { get; set; }
        public int OnModality { get; set; }
        public int OffModality { get; set; }

        [Preserve]
        public ClimaOnOffModalityData() { }
    }
}
