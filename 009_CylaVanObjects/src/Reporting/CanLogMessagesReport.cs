/*
 * Describes a CAN log message report: which event types to include, which location columns to
 * show, and whether street names are resolved. The settings are saved after the base parameters in
 * a fixed order and read back in the same order. When the report finishes, a queued work item
 * fills each record's description from its coordinates and then hands over to the base
 * FinishReport.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Policies;
using BelneLin.CanLog;
using BelneLin.CanLog.SwiftV2.Enums;
using BelneLin.Common;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class CanLogMessagesReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 1;

        /// <summary>
        /// Selected event types. The setter and ReadParams replace the whole list, so a list
        /// reference taken earlier stops affecting the report.
        /// </summary>
        private List<CanLogEventTypes> m_canLogEntries = new List<CanLogEventTypes>();
        private bool m_showStreetNames;
        private bool m_showCoordinates;
        private bool m_showAltitude;
        private bool m_showAccuracy;
        private bool m_showSpeed;
        private bool m_showDirection;
        /// <summary>
        /// FinishReport resolves street names only while this is false. When it is true, the
        /// records go on to the base step without a description set here.
        /// </summary>
        private bool m_serverInternetAccess;

        public CanLogMessagesReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public CanLogMessagesReport(BinaryReader reader)
            : base(reader)
        {
        }

        public List<CanLogEventTypes> CanLogEntries
        {
            get
            {
                return this.m_canLogEntries;
            }

            set
            {
                this.m_canLogEntries = value;
            }
        }

        public bool ShowStreetNames
        {
            get
            {
                return this.m_showStreetNames;
            }

            set
            {
                this.m_showStreetNames = value;
            }
        }

        public bool ShowCoordinates
        {
            get
            {
                return this.m_showCoordinates;
            }

            set
            {
                this.m_showCoordinates = value;
            }
        }

        public bool ShowAltitude
        {
            get
            {
                return this.m_showAltitude;
            }

            set
            {
                this.m_showAltitude = value;
            }
        }

        public bool ShowAccuracy
        {
            get
            {
                return this.m_showAccuracy;
            }

            set
            {
                this.m_showAccuracy = value;
            }
        }

        public bool ShowSpeed
        {
            get
            {
                return this.m_showSpeed;
            }

            set
            {
                this.m_showSpeed = value;
            }
        }

        public bool ShowDirection
        {
            get
            {
                return this.m_showDirection;
            }

            set
            {
                this.m_showDirection = value;
            }
        }

        public bool ServerInternetAccess
        {
            get
            {
                return this.m_serverInternetAccess;
            }

            set
            {
                this.m_serverInternetAccess = value;
            }
        }

        /// <summary>
        /// Both the address pass and base.FinishReport run inside the same queued work item, so the
        /// base completion starts only after every record has been given its address.
        /// </summary>
        protected override void FinishReport()
        {
            // lookup street name in parallel thread

            ThreadManager.QueueUserWorkItem("GpsByFilterReport/Finish", () =>
            {
                if (this.ShowStreetNames && !this.ServerInternetAccess)
                {
                    // Setup street names
                    foreach (var record in GetSingleReportRecords())
                    {
                        bool makeDelay;
                        // Each record is expected to hold latitude and longitude as boxed doubles,
                        // because the cast accepts no other stored value.
                        record["description"] = GPSByFilterHelper.GetAddress((double)record["latitude"], (double)record["longitude"], out makeDelay);

                        // When GetAddress sets makeDelay, the loop sleeps 20 ms before moving to
                        // the next record, which spaces out consecutive lookups.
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

            // Event types are written as a list of their int values, and ReadParams casts them
            // back. The stored numbers therefore depend on the enum's underlying values.
            IOExtensions.Write(writer, CanLogEntries.Select(v => (int)v).ToList());

            // The seven flags follow the list in this exact order, and ReadParams reads them in
            // the same order. A new field has to be added at the same position in both methods.
            writer.Write(this.m_showStreetNames);
            writer.Write(this.m_showCoordinates);
            writer.Write(this.m_showAltitude);
            writer.Write(this.m_showAccuracy);
            writer.Write(this.m_showSpeed);
            writer.Write(this.m_showDirection);
            writer.Write(this.m_serverInternetAccess);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            // A new list replaces the current one instead of being filled in place.
            CanLogEntries = IOExtensions.ReadListOfInt32(reader).Select(v => (CanLogEventTypes)v).ToList();

            // There are no version checks here: every field is read unconditionally, matching
            // C_VERSION 1.
            this.m_showStreetNames = reader.ReadBoolean();
            this.m_showCoordinates = reader.ReadBoolean();
            this.m_showAltitude = reader.ReadBoolean();
            this.m_showAccuracy = reader.ReadBoolean();
            this.m_showSpeed = reader.ReadBoolean();
            this.m_showDirection = reader.ReadBoolean();
            this.m_serverInternetAccess = reader.ReadBoolean();
        }
    }
}
