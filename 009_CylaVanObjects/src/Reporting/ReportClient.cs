using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	/// <summary>
	/// The client side of a report: its parameters (versioned) and the recordsets and records
	/// the server sends back for it (ReportQueryRecordset, ReportRecord, ReportResult).
	/// </summary>
	public abstract class ReportClient
	{
		protected ReportClient()
		{
		}

		/// <summary>Reads the parameter version and then the parameters.</summary>
		protected ReportClient(BinaryReader reader)
		{
			ReadParams(reader, reader.ReadInt16());
		}

		public virtual short ParamVersion => 0;

		public virtual void WriteParams(BinaryWriter writer)
		{
		}

		public virtual void ReadParams(BinaryReader reader, short version)
		{
		}

		/// <summary>Time zone the record times are shown in (null: local).</summary>
		public TimeZoneInfo TimeZone { get; set; }

		public List<ReportRecordsetClient> Recordsets { get; } = new List<ReportRecordsetClient>();

		private ReportRecordsetUnboundDataEventHandler m_unboundData;

		/// <summary>Asks for the values of unbound columns, of every recordset of the report.</summary>
		public event ReportRecordsetUnboundDataEventHandler UnboundData
		{
			add
			{
				m_unboundData += value;
				foreach (var recordset in Recordsets) recordset.UnboundData += value;
			}
			remove
			{
				m_unboundData -= value;
				foreach (var recordset in Recordsets) recordset.UnboundData -= value;
			}
		}

		protected void ReadRecordset(BinaryReader reader)
		{
			var recordset = new ReportRecordsetClient(reader);
			if (m_unboundData != null) recordset.UnboundData += m_unboundData;
			Recordsets.Add(recordset);
		}

		/// <summary>A record belongs to the recordset read last.</summary>
		protected void ReadDataRecord(BinaryReader reader)
		{
			var recordset = Recordsets[Recordsets.Count - 1];
			recordset.Records.Add(new ReportDataRecord(recordset, reader, TimeZone));
		}

		/// <summary>The result tells whether the whole report was read; nothing here needs it.</summary>
		protected void ReadReportResult(BinaryReader reader)
		{
		}

		/// <summary>The records of a report that has one recordset.</summary>
		public ReportRecordList GetSingleReportRecords() =>
			new ReportRecordList(Recordsets.Count == 0 ? Enumerable.Empty<ReportDataRecord>() : Recordsets[0].Records);

		protected IEnumerable<IDataRecord> GetSingleReportRecordsT() => GetSingleReportRecords();
	}

	/// <summary>
	/// The records of a report: a list to bind or index (ArrayList, as the web console's reports
	/// take it) that enumerates as records.
	/// </summary>
	public class ReportRecordList : System.Collections.ArrayList, IEnumerable<ReportDataRecord>
	{
		public ReportRecordList(IEnumerable<ReportDataRecord> records)
		{
			foreach (var record in records)
				Add(record);
		}

		public new IEnumerator<ReportDataRecord> GetEnumerator()
		{
			foreach (ReportDataRecord record in (System.Collections.ArrayList)this)
				yield return record;
		}
	}

	/// <summary>A recordset received for a report, with its records.</summary>
	public class ReportRecordsetClient : ReportRecordset
	{
		public ReportRecordsetClient(BinaryReader reader) : base(reader)
		{
		}

		public List<ReportDataRecord> Records { get; } = new List<ReportDataRecord>();
	}
}
