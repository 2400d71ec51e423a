using System;


namespace BelneLin.Network
{
	/// <summary>
	/// HTTP counterpart of DataRecievedEventArgs; the command is fixed at construction.
	/// </summary>
	public class HttpRecievedEventArgs : EventArgs
	{

		/// <summary>
		/// Data recieved event args.
		/// </summary>
		/// <param name="command"></param>
		public HttpRecievedEventArgs( NetworkHttpCommand command )
		{
			m_command = command;
		}

		/// <summary>
		/// Recieved network command.
		/// </summary>
		public NetworkHttpCommand Command
		{
			get
			{
				return m_command;
			}
		}

		#region Members

		private NetworkHttpCommand m_command;

		#endregion

	}
}
