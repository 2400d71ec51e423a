using System;

using CylaVan.Objects.Reporting;

namespace CylaVan.Objects.Event_args
{
	/// <summary>
	/// Event Args Report State Changed
	/// </summary>
	public class ReportStateChangedEventArgs: EventArgs
	{
		/// <summary> m_report </summary>
		private ReportBase m_report;
		/// <summary>
		/// The report whose state changed; it is the same object passed as sender.
		/// </summary>
		public  ReportBase Report
		{
			get { return m_report;}
		}

		/// <summary> ReportStateChangedEventArgs </summary>
		/// <param name="report"></param>
		public ReportStateChangedEventArgs(ReportBase report)
		{
			m_report = report;
		}
	}
}
