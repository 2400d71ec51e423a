/*
 * Holds the parameters of a beacon report over a period and a set of devices, and saves and
 * restores them as binary. WriteParams emits the base parameters, then the beacon ids, the radio
 * grouping flag, the radio users and the grouping. ReadParams must consume them in that same
 * order, and it uses the version to skip fields that older data lacks.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class BeaconReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 3;

        public BeaconReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public BeaconReport(BinaryReader reader)
            : base(reader)
        {
        }

        public List<int> Beacons { get; set; } = new List<int>();

        public List<int> RadioUsers { get; set; } = new List<int>();

        public bool GroupByRadio { get; set; } = true;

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

            // Beacons are stored as an int count followed by that many ints, so [7, 9] becomes 2,
            // 7, 9.
            writer.Write(Beacons.Count);
            foreach (var b in Beacons)
            {
                writer.Write(b);
            }

            writer.Write(GroupByRadio);
            ((IList<int>)RadioUsers).Serialize(writer);
            writer.Write((int)Grouping);
        }
        
        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            int count = reader.ReadInt32();
            // Cleared first so that reading into a reused instance does not append to ids already
            // in the list.
            this.Beacons.Clear();
            for(int i = 0; i < count; i++)
            {
                this.Beacons.Add(reader.ReadInt32());
            }

            // Version 1 data ends after the beacon ids, so GroupByRadio keeps its default of true.
            if (version > 1)
            {
                GroupByRadio = reader.ReadBoolean();
            }

            // Radio users and grouping are read only for version 3 or later, so older data leaves
            // them unchanged.
            if (version > 2)
            {
                ((IList<int>)RadioUsers).Deserialize(reader);
                Grouping = (RadioAllocationReportGrouping)reader.ReadInt32();
            }
        }
    }
}
