/*
 * Holds the parameters of an escalation-alarm report: the base period plus one PrintDetails flag.
 * The flag is written as one boolean after the base fields, and the reader has to read it at the
 * same point.
 */
using System.IO;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class EscalationAlarmReport : ReportByPeriodBase
    {
        private const short C_VERSION = 1;

        /// <summary>
        /// The report type is fixed here, so callers only supply the name.
        /// </summary>
        public EscalationAlarmReport(string reportName) : base(ReportEnum.EscalationAlarmReport, reportName)
        {
        }

        public EscalationAlarmReport(BinaryReader reader) : base(reader)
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
