/*
 * Holds the parameters of a request-to-talk report: the base period plus one PrintDetails flag.
 * The flag is written as one boolean right after the base fields and read back in the same place.
 */
using System.IO;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class RequestToTalkReport : ReportByPeriodBase
    {
        private const short C_VERSION = 1;

        /// <summary>
        /// The report type is passed in, so one class can serve more than one ReportEnum value.
        /// </summary>
        public RequestToTalkReport(ReportEnum reportType, string reportName) : base(reportType, reportName)
        {
        }

        public RequestToTalkReport(BinaryReader reader) : base(reader)
        {
        }

        public override short ParamVersion => C_VERSION;

        public bool PrintDetails { get; set; }


        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(PrintDetails);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            PrintDetails = reader.ReadBoolean();
        }
    }
}
