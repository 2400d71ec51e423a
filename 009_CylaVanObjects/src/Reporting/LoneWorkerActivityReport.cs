/*
 * Holds the columns to leave out of a lone worker activity report over a period and devices,
 * identified by byte values. It saves them as a byte list after the base parameters.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class LoneWorkerActivityReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 1;

        private List<byte> m_excludedColumns = new List<byte>();

        public LoneWorkerActivityReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public LoneWorkerActivityReport(BinaryReader reader)
            : base(reader)
        {
        }

        public List<byte> ExcludedColumns
        {
            get { return this.m_excludedColumns; }
            set { this.m_excludedColumns = value; }
        }

        public override short ParamVersion
        {
            get { return C_VERSION; }
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);

            IOExtensions.Write(writer, (IList<byte>)this.m_excludedColumns);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            // ReadParams replaces the list with a new one, so a reference taken from
            // ExcludedColumns before a read no longer reflects the report.
            this.m_excludedColumns = IOExtensions.ReadListOfByte(reader);
        }
    }
}
