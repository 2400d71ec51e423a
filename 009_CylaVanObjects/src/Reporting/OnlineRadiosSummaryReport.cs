/*
 * Holds the parameters of a summary of online radios: the base period and device selection plus
 * one custom-field ID. The ID is stored as an Int32 after the base parameters, and ReadParams
 * reads it back in the same order without checking the version.
 */
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class OnlineRadiosSummaryReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 1;

        public override short ParamVersion => C_VERSION;

        public OnlineRadiosSummaryReport(string reportName) : base(ReportEnum.OnlineRadiosSummaryReport, reportName)
        {
        }

        public OnlineRadiosSummaryReport(BinaryReader reader) : base(reader)
        {
        }

        /// <summary>
        /// Defaults to 0 until it is set.
        /// </summary>
        public int CustomFieldId { get; set; }
        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(CustomFieldId);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            CustomFieldId = reader.ReadInt32();
        }
    }
}
