/*
 * Holds the display options for a GPS-on-date report over a period and devices: which location
 * columns to show, whether street names are resolved, a culture string and radio users.
 * FinishReport queues work that writes an address into each record's description and then calls
 * the base FinishReport. Parameters are saved after the base ones in a fixed order, and radio
 * users are read only from version 2.
 */
using System.IO;
using System.Threading;
using System.Collections.Generic;

using GALVETIX.Time;
using BelneLin.Reporting;
using CylaVan.Objects.Policies;

using BelneLin.Helpers;

using BelneLin.Common;
using CylaVan.Objects.Custom;

namespace CylaVan.Objects.Reporting
{
    public class GPSOnDateReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 2;
        
        public GPSOnDateReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
            // Only the new-report constructor sets DateBeg to the minimum value; the reader
            // constructor does not touch DateBeg.
            DateBeg = DateTimeEx.MinValue;
        }

        public GPSOnDateReport(BinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Street names and coordinates default to shown, and the other columns default to hidden.
        /// </summary>
        public bool ShowStreetNames { get; set; } = true;

        public bool ShowCoordinates { get; set; } = true;

        public bool ShowAltitude { get; set; }

        public bool ShowAccuracy { get; set; }

        public bool ShowSpeed { get; set; }

        public bool ShowDirection { get; set; }

        public bool ServerInternetAccess { get; set; }

        /// <summary>
        /// Defaults to empty rather than null, because WriteParams passes it to
        /// BinaryWriter.Write(string), which throws on null.
        /// </summary>
        public string Culture { get; set; } = string.Empty;

        public List<int> RadioUsers { get; set; } = new List<int>();

        protected override void FinishReport()
        {
            // lookup street name in parallel thread

            ThreadManager.QueueUserWorkItem("GpsByFilterReport/Finish", () =>
            {
                // The lookup runs only when street names are requested and ServerInternetAccess is
                // false. base.FinishReport runs afterwards in either case.
                if (ShowStreetNames && !ServerInternetAccess)
                {
                    // Setup street names
                    foreach (var record in GetSingleReportRecords())
                    {
                        bool makeDelay;
                        // Every record is expected to hold latitude and longitude as boxed
                        // doubles, since they are cast directly with no DBNull or zero check.
                        record["description"] = GPSByFilterHelper.GetAddress((double)record["latitude"], (double)record["longitude"], out makeDelay);

                        // When GetAddress sets makeDelay, the loop sleeps 20 ms before the next
                        // record.
                        if (makeDelay)
                        {
                            Thread.Sleep(20);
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

            writer.Write(this.ShowStreetNames);
            writer.Write(this.ShowCoordinates);
            writer.Write(this.ShowAltitude);
            writer.Write(this.ShowAccuracy);
            writer.Write(this.ShowSpeed);
            writer.Write(this.ShowDirection);
            writer.Write(this.ServerInternetAccess);
            // Culture follows the seven flags and the radio users come last, matching the order
            // ReadParams reads them in.
            writer.Write(this.Culture);
            ((IList<int>)RadioUsers).Serialize(writer);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            ShowStreetNames = reader.ReadBoolean();
            ShowCoordinates = reader.ReadBoolean();
            ShowAltitude = reader.ReadBoolean();
            ShowAccuracy = reader.ReadBoolean();
            ShowSpeed = reader.ReadBoolean();
            ShowDirection = reader.ReadBoolean();
            ServerInternetAccess = reader.ReadBoolean();
            Culture = reader.ReadString();


            // Data written at version 1 ends after Culture, so RadioUsers is left as it is.
            if (version >= 2)
            {
                ((IList<int>)RadioUsers).Deserialize(reader);
            }
        }
    }
}
