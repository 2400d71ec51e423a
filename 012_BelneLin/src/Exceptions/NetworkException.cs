/*
 * Exception for network failures; the message-only constructor chains to the other one with a null
 * inner exception.
 */
using System;

namespace BelneLin.Exceptions
{
    public class NetworkException : Exception
    {
        public NetworkException(string message, Exception ex)
            : base(message, ex) { }
        public NetworkException(string message)
            : this(message, null) { }
    }
}
