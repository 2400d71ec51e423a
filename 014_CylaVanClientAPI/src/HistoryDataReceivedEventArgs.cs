using System;
using System.IO;

namespace CylaVan.ClientAPI
{
	/// <summary>
	/// Push HISTORY_DATA_RECEIVED: a part of the history asked for by Client.GetHistory. The body
	/// starts with the request id GetHistory returned; the reader stands on the rest.
	/// </summary>
	public class HistoryDataReceivedEventArgs : EventArgs
	{
		public HistoryDataReceivedEventArgs(BinaryReader reader)
		{
			RequestId = reader.ReadInt32();
			Reader = reader;
		}

		public int RequestId { get; }

		public BinaryReader Reader { get; }
	}
}
