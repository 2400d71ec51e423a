/*
 * Four parameterless exception types, each carrying a fixed message; the job ticket page throws
 * ClientNotFoundException when no server manager is available.
 */
using System;

namespace CylaVan.WebConsole.Exceptions
{
    public class ClientNotFoundException : Exception
    {
        public ClientNotFoundException() : base("Client Not Found!") { }
    }

    public class RadioNotFoundException : Exception
    {
        public RadioNotFoundException() : base("Radio Not Found!") { }
    }

    public class TimeoutException : Exception
    {
        public TimeoutException() : base("Timeout") { }
    }

    public class ConnectionLostException : Exception
    {
        public ConnectionLostException() : base("Connection is lost") { }
    }
}
