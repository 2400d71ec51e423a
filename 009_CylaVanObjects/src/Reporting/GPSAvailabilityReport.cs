/*
 * Holds a GPS interval, radio users and a grouping for a GPS availability report over a period and
 * devices, saved after the base parameters. ReadParams always reads the interval, and reads the
 * radio users and grouping only for version 2 or later.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class GPSAvailabilityReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 2;

        public GPSAvailabilityReport(ReportEnum reportType, string reportName) : base(reportType, reportName)
        {
        }

        public GPSAvailabilityReport(BinaryReader reader) : base(reader)
        {
        }

        public int GpsInterval { get; set; }

        public List<int> RadioUsers { get; set; } = new List<int>();

        public RadioAllocationReportGrouping Grouping { get; set; }

        public override short ParamVersion
        {
            get
            {
                return C_VERSION;
            }
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);

            writer.Write(GpsInterval);
            ((IList<int>)RadioUsers).Serialize(writer);
            writer.Write((int)Grouping);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            GpsInterval = reader.ReadInt32();

            // Version 1 data ends after GpsInterval, leaving RadioUsers and Grouping unchanged.
            if (version >= 2)
            {
                ((IList<int>)RadioUsers).Deserialize(reader);

                Grouping = (RadioAllocationReportGrouping)reader.ReadInt32();
            }
        }
    }
}
