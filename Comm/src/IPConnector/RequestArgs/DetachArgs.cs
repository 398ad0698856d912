/*
 * Detach argument; RequestBuilder.Detach fills User from a lowercased DetachAction name.
 */
namespace Comm.IPConnector.RequestArgs 
{
    public class DetachArgs : ArgItem
    {
        public string User { get; set; }
    }
}
