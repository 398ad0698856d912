/*
 * Describes the client sending a request. The constructor fills all five fields from
 * Clients.CLIENT_APP and the Mocks values, and Manufacturertag is get-only, so it keeps that
 * value.
 */
namespace Comm.IPConnector.InfoItems
{
    public class ClientInfoArgs : ArgItem
    {
        public string Manufacturertag { get;}
        public string Clienttag { get; set; }
        public string Sfmodelversion { get; set; }
        public string Protocolversion { get; set; }
        public string Lang { get; set; }

        public ClientInfoArgs() : base()
        {
            this.Clienttag = Clients.CLIENT_APP;
            this.Manufacturertag = Mocks.ManufacturerTag;
            this.Protocolversion = Mocks.ProtocolVersion;
            this.Sfmodelversion = Mocks.SFModelVersion;
            this.Lang = Mocks.Lang;
        }
    }
}
