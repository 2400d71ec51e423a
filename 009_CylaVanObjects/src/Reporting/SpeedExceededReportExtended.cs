/*
 * A speed-exceeded report with the same parameters and storage as SpeedExceededReport but a
 * different report type.
 */
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class SpeedExceededReportExtended : SpeedExceededReport
    {
        public SpeedExceededReportExtended(string reportName) : base(reportName)
        {
            // The type is set after the base constructor has run, so it replaces whatever type the
            // base set.
            ReportType = ReportEnum.SpeedExceededExtended;
        }

        public SpeedExceededReportExtended(BinaryReader reader) : base(reader)
        {
            ReportType = ReportEnum.SpeedExceededExtended;
        }
    }
}
