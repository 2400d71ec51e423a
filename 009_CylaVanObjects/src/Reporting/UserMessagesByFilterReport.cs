/*
 * Describes a period report that adds a text filter and two ignore flags to its parameters.
 * WriteParams places them after the base parameters, which include the period dates, and
 * ReadParams reads them back in the same order.
 */
using System.IO;

using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Report on user messages by filter
    /// </summary>
    public class UserMessagesByFilterReport : ReportByPeriodBase
    {
        /// <summary>
        /// Class version
        /// </summary>
        private const short C_VERSION = 1;

        /// <summary>
        /// Defaults: an empty filter and both ignore flags false until they are set or read.
        /// </summary>
        private string m_filter = string.Empty;
        private bool m_ignoreNonUser;
        private bool m_ignoreNonComment;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportType">Type of report</param>
        /// <param name="reportName">Name of report</param>
        public UserMessagesByFilterReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public UserMessagesByFilterReport(BinaryReader reader)
            : base(reader)
        {
        }

        public bool IgnoreNonUser
        {
            get => m_ignoreNonUser;
            set => m_ignoreNonUser = value;
        }

        public bool IgnoreNonComment
        {
            get => m_ignoreNonComment;
            set => m_ignoreNonComment = value;
        }

        public string Filter
        {
            get => m_filter;
            set => m_filter = value;
        }

        /// <summary>
        /// Reports C_VERSION as the parameter version of this report.
        /// </summary>
        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            
            writer.Write(m_ignoreNonUser);
            writer.Write(m_ignoreNonComment);
            writer.Write(m_filter);
        }

        /// <summary>
        /// The version argument is only passed on to the base. These three values are read
        /// unconditionally, in the order WriteParams wrote them: the ignore-non-user flag, the
        /// ignore-non-comment flag, then the filter text.
        /// </summary>
        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            m_ignoreNonUser = reader.ReadBoolean();
            m_ignoreNonComment = reader.ReadBoolean();
            m_filter = reader.ReadString();
        }
    }
}
