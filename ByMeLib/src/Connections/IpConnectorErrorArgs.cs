using System;
using Comm.IPConnector;

namespace ByMeLib.Connections
{
    /// <summary>
    /// An error a gateway answered with, and the gateway it came from.
    /// </summary>
    public class IpConnectorErrorArgs : EventArgs
    {
        public IpConnectorErrorArgs(string duid, ErrorCodes error)
        {
            Duid = duid;
            Error = error;
        }

        public string Duid { get; }

        public ErrorCodes Error { get; }
    }
}
