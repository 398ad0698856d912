/*
 * Optional sections of one request argument entry. Each RequestBuilder method fills only what it
 * needs: Session sets only Communication, and RetrieveLangDictionary sets only Lang.
 */
using Comm.IPConnector.InfoItems;

namespace Comm.IPConnector {
    public class ArgsDescriptor {
        public ClientInfoArgs Clientinfo { get; set; }
        public CommunicationClientArgs Communication { get; set; }
        public CredentialArgs Credential { get; set; }
        public string Sfcategory { get; set; }
        public string Lang { get; set; }

        public ArgsDescriptor () { }
    }
}
