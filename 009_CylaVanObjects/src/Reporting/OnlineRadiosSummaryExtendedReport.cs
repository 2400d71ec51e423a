/*
 * Holds the parameters of an extended summary of online radios: the base period and device
 * selection plus one custom-field ID. The ID is written as an Int32 after the base fields and read
 * back in the same place.
 */
using System.IO;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class OnlineRadiosSummaryExtendedReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 1;

        public override short ParamVersion => C_VERSION;

        public OnlineRadiosSummaryExtendedReport(string reportName) : base(ReportEnum.OnlineRadiosSummaryExtendedReport, reportName)
        {
        }

        public OnlineRadiosSummaryExtendedReport(BinaryReader reader) : base(reader)
        {
        }

        /// <summary>
        /// The ID defaults to 0 when no custom field has been chosen.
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
