/*
 * A report kind with no state of its own: both constructors pass straight to the base report, and
 * its serialize hooks add nothing.
 */
using System.IO;
using BelneLin;
using BelneLin.SQLProviders;
using BelneLin.Reporting;
using BelneLin.Reporting.SqlProcess;

namespace CylaVan.Objects.Reporting
{
    public class CommonReport : BelneLin.Reporting.ReportBase
    {
        public CommonReport(BinaryReader reader)
            : base(reader)
        {
        }

        public CommonReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        protected override void serialize(BinaryWriter writer)
        {
        }

        /// <summary>
        /// Must read back, in order, whatever serialize writes; keep both empty together.
        /// </summary>
        protected override void deserialize(BinaryReader reader)
        {
        }
    }
}
