/*
 * Holds the parameters of a job-ticket status-interval report on top of the base period. The
 * parameters are a list of job strings, two status descriptor IDs with their names, and a text
 * filter. WriteParams and ReadParams use the same fixed order, and the version number is not used
 * to pick a layout.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class JobTicketStatusInterval : ReportByPeriodBase
    {
        private const short C_VERSION = 1;

        public override short ParamVersion => C_VERSION;

        public List<string> Jobs { get; set; } = new List<string>();

        public string Filter { get; set; } = string.Empty;

        public JobTicketStatusInterval(string reportName) : base(ReportEnum.JobTicketStatusInterval, reportName)
        {
        }

        public JobTicketStatusInterval(BinaryReader reader) : base(reader)
        {
        }

        public int StatusDescriptor1 { get; set; }
        public int StatusDescriptor2 { get; set; }
        /// <summary>
        /// The names default to empty, and BinaryWriter.Write throws when either is set to null.
        /// </summary>
        public string StatusDescriptorName1 { get; set; } = string.Empty;
        public string StatusDescriptorName2 { get; set; } = string.Empty;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            // The job list is written by the Serialize helper, and ReadParams reads it back with
            // the matching Deserialize into the existing list.
            Jobs.Serialize(writer);
            writer.Write(StatusDescriptor1);
            writer.Write(StatusDescriptor2);
            writer.Write(StatusDescriptorName1);
            writer.Write(StatusDescriptorName2);
            // Filter is written last. Like the names, it has to be non-null, because
            // BinaryWriter.Write(string) throws on null.
            writer.Write(Filter);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            Jobs.Deserialize(reader);
            StatusDescriptor1 = reader.ReadInt32();
            StatusDescriptor2 = reader.ReadInt32();
            StatusDescriptorName1 = reader.ReadString();
            StatusDescriptorName2 = reader.ReadString();
            Filter = reader.ReadString();
        }
    }
}
