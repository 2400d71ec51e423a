/*
 * Event arguments carrying one LogRecord, either given directly or read from a BinaryReader.
 */
using System;

namespace BelneLin.Monitoring
{
	public class LogRecordEventArgs : EventArgs 
	{
		public LogRecord Parameter
		{
			get; private set;
		}

		public LogRecordEventArgs(LogRecord item)
		{
			Parameter = item;
		}
		public LogRecordEventArgs(System.IO.BinaryReader reader)
		{
			Parameter = new LogRecord(reader);
		}



	}
}
