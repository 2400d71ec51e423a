using System;


namespace BelneLin.Network
{
	using Client;

	/// <summary>
	/// Network client event args without link to specific client type
	/// </summary>
    public class INetworkClientEventArgs : EventArgs
    {


        /// <summary>
        /// Client event  args.
        /// </summary>
        /// <param name="client"></param>
        public INetworkClientEventArgs(INetworkClient client)
        {
            // Stored as given and never replaced; a null client reaches handlers unchanged.
            m_client = client;
        }

        /// <summary>
        /// Network client.
        /// </summary>
        public INetworkClient Client
        {
            get
            {
                return m_client;
            }
        }

        #region Members

        private INetworkClient m_client;

        #endregion
    }
}
