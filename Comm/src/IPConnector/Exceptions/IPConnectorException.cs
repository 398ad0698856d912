using System;

namespace Comm.IPConnector.Exceptions
{
    /// <summary>
    /// General IPConnector client exception.
    /// All the IPConnector exceptions should inhering from this class
    /// </summary>
    public abstract class IPConnectorException : Exception
    {
        /// <summary>
        /// Abstract root: catching this type catches every exception below.
        /// </summary>
        public IPConnectorException() : base() { }

        public IPConnectorException(string message) : base(message) { }

    }
    
    /// <summary>
    /// IPConnector request general error
    /// </summary>
    public abstract class IPConnectorRequestException : IPConnectorException
    {

        public IPConnectorRequestException() : base() { }


        public IPConnectorRequestException(string message) : base(message) { }
    }
    
    /// <summary>
    /// Exception fired when creating an IP Connector request with an 
    /// emtpy token
    /// </summary>
    public class IPConnectorRequestInvalidTokenException : IPConnectorRequestException
    {
 
        public IPConnectorRequestInvalidTokenException() : base() { }


        public IPConnectorRequestInvalidTokenException(string message) : base(message) { }
    }

    /// <summary>
    /// Exception fired when trying to get a value form
    /// an invalid IP Connector response
    /// </summary>
    public class IPConnectorResponseException : IPConnectorException
    {

        public IPConnectorResponseException() : base() { }


        public IPConnectorResponseException(string message) : base(message) { }
    }
}
