/*
 * Declares a period-based channel change report that adds no parameters of its own; it only
 * reports parameter version 1 and relies on the base for everything it saves.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class ChannelChangeReport : ReportByPeriodBase
    {
        private const short C_VERSION = 1;

        public ChannelChangeReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public ChannelChangeReport(BinaryReader reader)
            : base(reader)
        {
        }

        public override short ParamVersion
        {
            get { return C_VERSION; }
        }
    }
}
