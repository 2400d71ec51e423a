/*
 * Adds a radio user id and a grouping to a report over a period and devices; both are persisted as
 * Int32 values after the base parameters, in the same order on write and read.
 */
using System;
using System.IO;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class RadioAllocationReport : ReportByPeriodAndDevices
	{
		private const short C_VERSION = 1;

		public RadioAllocationReport(ReportEnum reportType, string reportName) : 
			base(reportType, reportName)
		{
		}

		public RadioAllocationReport(BinaryReader reader)
			: base(reader)
		{
		}

		public int RadioUserId{ get; set; }

        public RadioAllocationReportGrouping Grouping { get; set; }

        public override short ParamVersion => 1;

        public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);
			writer.Write(RadioUserId);
            writer.Write((Int32)Grouping);
        }

		public override void ReadParams(BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);
			RadioUserId = reader.ReadInt32();
            // No version check is made, so every stream is expected to carry both values.
            Grouping = (RadioAllocationReportGrouping) reader.ReadInt32();
        }
    }
}
