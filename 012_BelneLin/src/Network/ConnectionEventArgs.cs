/*
 * Describes a change in a network client's connection: the client id, the host and port it
 * concerns, its status and an optional reason, all read-only after construction. Dump renders them
 * as one line for logs.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace BelneLin.Network
{
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null when the four-argument constructor is used.
        /// </summary>
        private string m_reason;
        private int m_clientId;
        private string m_hostName = string.Empty;
        private int m_port;
        private ClientStatus m_status = ClientStatus.Disconnected;

        /// <summary>
        /// INetworkClient args.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="hostName"></param>
        /// <param name="port"></param>
        /// <param name="status"></param>
        public ConnectionEventArgs( int clientId, string hostName, int port, ClientStatus status )
        {
            m_clientId = clientId;
            // No null check here: a null host name replaces the empty default, and Dump then
            // prints nothing after "Host ".
            m_hostName = hostName;
            m_port = port;
            m_status = status;
        }


        /// <summary>
        /// Chains to the four-argument constructor first, then stores the reason.
        /// </summary>
        public ConnectionEventArgs( int clientId, string hostName, int port, ClientStatus status, string reason )
            : this( clientId, hostName, port, status )
        {
            m_reason = reason;
        }

        /// <summary>
        /// Network client Host Name
        /// </summary>
        public string HostName
        {
            get
            {
                return m_hostName;
            }
        }

        /// <summary>
        /// Client current Port
        /// </summary>
        public int Port
        {
            get
            {
                return m_port;
            }
        }

        /// <summary>
        /// Current network client state.
        /// </summary>
        public ClientStatus Status
        {
            get
            {
                return m_status;
            }
        }

        /// <summary>
        /// Optional Error description
        /// </summary>
        public string Reason
        {
            get
            {
                return m_reason;
            }
        }

        /// <summary>
        /// Server or Client Identitifier
        /// </summary>
        public int ClientId
        {
            get
            {
                return m_clientId;
            }
        }

        /// <summary>
        /// For client 3 with status Disconnected, no reason, host srv and port 80 this gives
        /// "Client id = 3 Status Disconnected Reason: '' Host srv:80". A null reason appends
        /// nothing, so the quotes stay empty, and Status is added through its ToString.
        /// </summary>
        public string Dump()
        {
            StringBuilder result = new StringBuilder();
            result.Append( "Client " ) ;
            result.Append( "id = " );
            result.Append( m_clientId );
            result.Append( " Status " );
            result.Append(Status );
            result.Append( " Reason: '" );
            result.Append( m_reason );
            result.Append( "' Host " );
            result.Append( m_hostName );
            result.Append( ":" );
            result.Append( m_port );
            return result.ToString( );
        }
    }
}
