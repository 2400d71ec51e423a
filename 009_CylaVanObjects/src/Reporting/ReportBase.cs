/*
 * Base for a report tied to one request: it drops data events for other request IDs, passes
 * matching data to the reader methods inherited from ReportClient, and moves ReportState to
 * Process or Finish, raising ReportStateChanged on each change.
 */
using System;
using CylaVan.Objects.Event_args;
using BelneLin.Network;
using BelneLin.Common;
using BelneLin.Reporting;
using System.Diagnostics.CodeAnalysis;

namespace CylaVan.Objects.Reporting
{
	public abstract class ReportBase : ReportClient
	{
		public ReportBase(ReportEnum reportType, string reportName)
		{
			m_reportType = reportType;
			m_name = reportName;
		}

		protected ReportBase(System.IO.BinaryReader reader) : base(reader)
		{
		}

		private ReportState m_reportState;
		public ReportState ReportState
		{
			get { return m_reportState; }
			protected set
			{
				// Fires only on an actual change, so many records each setting Process raise it
				// once.
				if (m_reportState != value)
				{
					m_reportState = value;
					OnReportStateChanged(new ReportStateChangedEventArgs(this));
				}
			}
		}

		private string m_name;
		public string Name
		{
			get { return m_name; }
			protected set { m_name = value; }
		}

		private ReportEnum m_reportType;
		public ReportEnum ReportType
		{
			get { return m_reportType; }
            set { m_reportType = value; }
		}

		private int m_requestId;
		public int RequestId
		{
			get { return m_requestId; }
			set { m_requestId = value; }
		}

		public event EventHandler<ReportStateChangedEventArgs> ReportStateChanged;
		protected virtual void OnReportStateChanged(ReportStateChangedEventArgs e)
		{
			if (ReportStateChanged != null)
				ReportStateChanged(this, e);
		}

		public void ProcessReceiveData(object sender, ReportDataReceivedEventArgs e)
		{
			if (e.RequestId.Equals(m_requestId) == false)
				return;

			// Recordset and record data keep the report in Process; only a result ends it, through
			// FinishReport. Other commands are ignored.
			switch (e.Command)
			{
				case CommandEnum.ReportQueryRecordset:
					ReadRecordset(e.Reader);
					ReportState = ReportState.Process;
					break;
				case CommandEnum.ReportRecord:
					ReadDataRecord(e.Reader);
					ReportState = ReportState.Process;
					break;
				case CommandEnum.ReportResult:
					ReadReportResult(e.Reader);
					FinishReport();
					break;
			}
		}

		public void Clear()
		{
			// Resets the request ID and drops all records and recordsets, but leaves ReportState
			// and Name as they are.
			m_requestId = 0;
			foreach (ReportRecordsetClient recordset in Recordsets)
				recordset.Records.Clear();
			Recordsets.Clear();
		}

		/// <summary>
		/// Overrides should call the base to still set Finish and raise the event.
		/// </summary>
		protected virtual void FinishReport()
		{
			ReportState = ReportState.Finish;
		}
	}
}
