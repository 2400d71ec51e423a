using System;


namespace BelneLin.Network
{
	using Server;
	/// <summary>
	/// Event args for TCP server.
	/// </summary>
    public class ServerEventArgs : EventArgs
    {


        /// <summary>
        /// Server event arguements.
        /// </summary>
        /// <param name="server"></param>
        public ServerEventArgs(INetworkServer server)
        {
            // Stored as given and read-only afterwards; a null server is not rejected and reaches
            // handlers as null.
            m_server = server;
        }

        /// <summary>
        /// Network server.
        /// </summary>
        public INetworkServer Server
        {
            get
            {
                return m_server;
            }
        }

        #region Members

        private INetworkServer m_server;

        #endregion
    }
}
