/*
 * Holds a single IP address string on the Communication base.
 */
namespace Comm.IPConnector
{
    internal class CommunicationIpAddressArgs : Communication
    {

        public string Ipaddress { get; set; }

        public CommunicationIpAddressArgs()
        { }
    }
}
