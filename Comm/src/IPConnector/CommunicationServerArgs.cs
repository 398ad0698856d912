/*
 * Server arguments carry only a non-nullable port, which starts at zero.
 */
namespace Comm.IPConnector
{
    public class CommunicationServerArgs : Communication
    {
        public int Ipport { get; set; }

        public CommunicationServerArgs()
        {
            Ipport = 0;
        }
    }
}
