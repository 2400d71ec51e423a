using System.IO;

using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Report for portable radios without subscribers and subscribers not registered on radios
    /// </summary>
    public class UnregisteredDevices : ReportBase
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
        public UnregisteredDevices(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public UnregisteredDevices(BinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Parameter format version of this report; it has no parameters of its own beyond the base
        /// class.
        /// </summary>
        public override short ParamVersion => C_VERSION;
    }
}
