using System;
using System.IO;

using BelneLin.Network;

namespace CylaVan.Objects.Event_args
{
	/// <summary>
	/// Event Args Report DataReceived
	/// </summary>
	public class ReportDataReceivedEventArgs : EventArgs
	{
		private CommandEnum m_command;
		private int		    m_requestId;
		private BinaryReader m_reader;

		/// <summary>
		/// The reader is positioned on this command's payload, so a handler must read it fully and
		/// in order before the next message is read.
		/// </summary>
		public ReportDataReceivedEventArgs( CommandEnum command, int requestId, BinaryReader reader ) 
		{
			m_command	= command;
			m_requestId	= requestId;
			m_reader	= reader;
		}

		/// <summary>
		/// Gets Command
		/// </summary>
		public CommandEnum Command
		{
			get { return m_command; }
		}

		/// <summary>
		/// Gets RequestId
		/// </summary>
		public int RequestId
		{
			get { return m_requestId; }
		}

		/// <summary>
		/// Gets Reader
		/// </summary>
		public BinaryReader Reader
		{
			get { return m_reader; }
		}

	}
}
