/*
 * Realm record of one belly element keyed by an int Id, with communication and operation types
 * plus target, endpoint and payload strings; Preserve keeps its members from being stripped by the
 * linker.
 */
using Realms;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class BellyElement : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public int Id { get; set; }
        public int CommunicationType { get; set; }
        public int OperationType { get; set; }
        public string Target { get; set; }
        public string Endpoint { get; set; }
        public string Payload { get; set; }

        [Preserve]
        public BellyElement()
        {
        }

        /// <summary>
        /// Copies all six values, Id included, into a new object.
        /// </summary>
        public BellyElement(BellyElement element)
        {
            this.Id = element.Id;
            this.CommunicationType = element.CommunicationType;
            this.OperationType = element.OperationType;
            this.Target = element.Target;
            this.Endpoint = element.Endpoint;
            this.Payload = element.Payload;
        }

    }
}
