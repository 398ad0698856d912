/*
 * Defines an exception that carries an integer code in the settable Error property, alongside the
 * usual message and inner exception.
 */
using System;

namespace ByMeLib.Connections
{
    public class ByMeIpcErrorException : Exception
    {
        public int Error { get; set; }
        
        public ByMeIpcErrorException(int error)
        {
            Error = error;
        }

        public ByMeIpcErrorException(string message, int error) : base(message)
        {
            Error = error;
        }

        public ByMeIpcErrorException(string message, Exception inner, int error) 
            : base(message, inner)
        {
            Error = error;
        }

        /// <summary>
        /// These three constructors leave Error at the int default of 0, which cannot be told apart
        /// from an explicit zero code.
        /// </summary>
        public ByMeIpcErrorException() {}

        public ByMeIpcErrorException(string message) : base(message) {}

        public ByMeIpcErrorException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
