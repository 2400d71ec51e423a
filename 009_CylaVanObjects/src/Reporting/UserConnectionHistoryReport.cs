using System.IO;

using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Report on user connection history
    /// </summary>
    public class UserConnectionHistoryReport : ReportByPeriodBase
    {
        /// <summary>
        /// Class version
        /// </summary>
        private const short C_VERSION = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportType">Type of report</param>
        /// <param name="reportName">Name of report</param>
        public UserConnectionHistoryReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public UserConnectionHistoryReport(BinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Parameter format version of this report; the period dates come from ReportByPeriodBase.
        /// </summary>
        public override short ParamVersion => C_VERSION;
    }
}
