using System;

namespace BelneLin.Network
{
    using Client;

    /// <summary>
    /// Event args for TCP client.
    /// </summary>
    public class ClientEventArgs : EventArgs
    {


		/// <summary>
		/// Client event  args.
		/// </summary>
		/// <param name="client"></param>
        public ClientEventArgs(TcpNetworkClient client)
        {
            // Stored as given; a null client is not rejected and reaches handlers as null.
            m_client = client;
        }

        /// <summary>
        /// Network client.
        /// </summary>
        public TcpNetworkClient Client
        {
            get
            {
                return m_client;
            }
        }

        #region Members

        /// <summary>
        /// Set only in the constructor, so every handler of one event sees the same client.
        /// </summary>
        private TcpNetworkClient m_client;

        #endregion
    }
}
