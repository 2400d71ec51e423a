using System;


namespace BelneLin.Network
{
    /// <summary>
    /// Handlers share one NetworkCommand; Decrypt or Decompress called by one handler changes Data
    /// for all that follow.
    /// </summary>
    public class DataRecievedEventArgs : EventArgs
    {

        /// <summary>
        /// Data recieved event args.
        /// </summary>
        /// <param name="command"></param>
        public DataRecievedEventArgs(NetworkCommand command)
        {
            m_command = command;
        }

        /// <summary>
        /// Recieved network command.
        /// </summary>
        public NetworkCommand Command
        {
            get 
            {
                return m_command;
            }
        }

        #region Members

        private NetworkCommand m_command;
	
        #endregion

    }
}
