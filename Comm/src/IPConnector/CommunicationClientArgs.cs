/*
 * Argument types for IP connections derive from the empty abstract Communication base. Client
 * arguments start with Mocks.ClientIpAddress, port zero and encryption flag zero, and leave the
 * communication mode null.
 */
namespace Comm.IPConnector
{
    public abstract class Communication
    {
        protected Communication()
        {
        }
    }

    public class CommunicationClientArgs : Communication
    {

        public string Ipaddress { get; set; }
        public int? Ipport { get; set; }
        public int? Communicationmode { get; set; }
        public int? Requireencryption { get; set; }

        public CommunicationClientArgs()
        {
            Ipaddress = Mocks.ClientIpAddress;
            Ipport = 0;
            Requireencryption = 0;
        }
    }
}
