/*
 * Holds the parameters of an emergency phone-call summary: the base period plus one string of
 * emergency numbers. The string is written after the base fields and read back in the same place.
 */
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class EmergencyPhoneCallsSummaryReport : ReportByPeriodBase
    {
        private const short C_VERSION = 1;
        public override short ParamVersion => C_VERSION;

        public string EmergencyNumbers { get; set; } = string.Empty;

        public EmergencyPhoneCallsSummaryReport(string reportName) : base(ReportEnum.EmergencyPhoneCallsSummaryReport, reportName)
        {
        }

        public EmergencyPhoneCallsSummaryReport(BinaryReader reader) : base(reader)
        {
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            // Null is written as an empty string, so BinaryWriter never receives null and the
            // stored value is never null.
            writer.Write(EmergencyNumbers ?? string.Empty);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            // Reading always gives back a string. A null set before saving comes back as empty.
            EmergencyNumbers = reader.ReadString();
        }
    }
}
