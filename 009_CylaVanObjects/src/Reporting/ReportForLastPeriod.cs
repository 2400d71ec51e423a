/*
 * Base class for reports that cover a trailing period, stored as a count and a time unit, with the
 * default being 1 day. WriteParams writes its own version byte, the count and the unit after the
 * ReportBase fields. ReadParams reads that block only when the version passed in is above 1.
 */
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public abstract class ReportForLastPeriod : ReportBase
    {
        /// <summary>
        /// This byte goes into the stream ahead of the period fields. It is separate from the
        /// ParamVersion of derived types.
        /// </summary>
        private const byte C_VERSION = 1;
        public int PeriodValue { get; set; } = 1;

        public virtual TypeTimeInterval PeriodType { get; set; } = TypeTimeInterval.Days;

        protected ReportForLastPeriod(ReportEnum reportType, string reportName) : base(reportType, reportName)
        {
        }

        protected ReportForLastPeriod(BinaryReader reader) : base(reader)
        {
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(C_VERSION);
            writer.Write(PeriodValue);
            // The unit is stored as one byte, so the TypeTimeInterval values written here have to
            // fit in 0–255.
            writer.Write((byte)PeriodType);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            // When the version is 1 or lower this block is not read, and PeriodValue and
            // PeriodType keep their defaults of 1 and Days.
            if (version > 1)
            {
                // The stored version byte is read and thrown away. It only advances the stream to
                // the count.
                reader.ReadByte();
                PeriodValue = reader.ReadInt32();
                PeriodType = (TypeTimeInterval)reader.ReadByte();
            }
        }
    }
}
