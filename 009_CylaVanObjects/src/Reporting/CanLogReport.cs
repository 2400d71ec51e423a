/*
 * Holds the CAN log event types that a report over a period and devices should cover. It saves
 * them after the base parameters as a list of int values and reads them back from the same
 * position.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Policies;
using BelneLin;
using BelneLin.CanLog;
using BelneLin.CanLog.SwiftV2.Enums;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class CanLogReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 1;

        /// <summary>
        /// Replaced wholesale by the setter and by ReadParams, so references held elsewhere no
        /// longer reflect the report after a read.
        /// </summary>
        private List<CanLogEventTypes> m_canLogEntries = new List<CanLogEventTypes>();

        public CanLogReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public CanLogReport(BinaryReader reader)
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

            // Each enum value is stored as its int. For example, an event type with underlying
            // value 3 is written as 3 and restored by casting 3 back.
            IOExtensions.Write(writer, CanLogEntries.Select(v => (int)v).ToList());
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            // The cast does not check that the int is a defined member, so a value outside the
            // enum comes back unchanged as a number.
            CanLogEntries = IOExtensions.ReadListOfInt32(reader).Select(v => (CanLogEventTypes)v).ToList();
        }
    }
}
