/*
 * Holds the settings for a full movement report over a period and devices: street name lookup,
 * radio users and grouping. FinishReport queues work that resolves addresses for records with
 * usable coordinates and then calls the base FinishReport, so the base step sees the filled
 * descriptions. Parameters are saved after the base ones, and radio users and grouping are read
 * only from version 2 on.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Policies;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class FullMovementReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 2;

        public FullMovementReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public FullMovementReport(BinaryReader reader)
            : base(reader)
        {
        }

        public bool ServerInternetAccess { get; set; }

        public bool ShowStreetNames { get; set; }

        public List<int> RadioUsers { get; set; } = new List<int>();

        public RadioAllocationReportGrouping Grouping { get; set; }

        protected override void FinishReport()
        {
            // lookup street name in parallel thread

            ThreadManager.QueueUserWorkItem("FullMovementReport/Finish", () =>
            {
                if (ShowStreetNames && !ServerInternetAccess)
                {
                    // Only entries that are ReportDataRecord are touched; any other entry passes
                    // through unchanged.
                    foreach (var rec in GetSingleReportRecordsT())
                    {
                        if (rec is ReportDataRecord)
                        {
                            ReportDataRecord record = rec as ReportDataRecord;

                            // Records missing either coordinate (DBNull) are skipped rather than
                            // reaching the double cast below.
                            if (record["latitude"] != System.DBNull.Value && record["longitude"] != System.DBNull.Value)
                            {
                                double lat = (double)record["latitude"];
                                double lon = (double)record["longitude"];

                                // A zero latitude or a zero longitude also counts as having no
                                // position, so a point at 0, 12.5 gets no address.
                                if (lat != 0 && lon != 0)
                                {
                                    bool makeDelay;
                                    record["description"] = GPSByFilterHelper.GetAddress(lat, lon, out makeDelay);

                                    // When GetAddress sets makeDelay, the loop sleeps 20 ms before
                                    // the next record.
                                    if (makeDelay)
                                    {
                                        Thread.Sleep(20);
                                    }
                                }
                            }
                        }
                    }
                }

                // Continue the report
                base.FinishReport();
            });
        }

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

            // The field order here must match ReadParams: the two flags, then the radio users,
            // then the grouping as an int.
            writer.Write(this.ShowStreetNames);
            writer.Write(this.ServerInternetAccess);
            ((IList<int>)RadioUsers).Serialize(writer);
            writer.Write((int)Grouping);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            ShowStreetNames = reader.ReadBoolean();
            ServerInternetAccess = reader.ReadBoolean();

            // Version 1 data holds only the two flags, so RadioUsers and Grouping keep their
            // current values.
            if (version > 1)
            {
                ((IList<int>)RadioUsers).Deserialize(reader);
                Grouping = (RadioAllocationReportGrouping)reader.ReadInt32();
            }
        }
    }
}
