/*
 * Holds the filters for a job ticket assignment report over a period: ticket identifiers as
 * strings, plus device, group and dispatcher ids. It derives from the period-only base, so it
 * keeps devices in its own list. WriteParams serializes the four lists after the base parameters,
 * and ReadParams deserializes them in the same order with no version checks.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class JobTicketAssignmentsReport : ReportByPeriodBase
    {
        private const short C_VERSION = 1;

        /// <summary>
        /// Each list can be swapped through its setter. WriteParams and ReadParams work on these
        /// backing fields, so they see whatever list was last assigned.
        /// </summary>
        private List<string> m_jobTickets = new List<string>();
        private List<int> m_deviceIds = new List<int>();
        private List<int> m_groupIds = new List<int>();
        private List<int> m_dispatcherIds = new List<int>();

        public JobTicketAssignmentsReport(ReportEnum reportType, string reportName) 
            : base(reportType, reportName)
        {
        }

        public JobTicketAssignmentsReport(BinaryReader reader) 
            : base(reader)
        {
        }

        public List<string> JobTickets
        {
            get
            {
                return this.m_jobTickets;
            }

            set
            {
                this.m_jobTickets = value;
            }
        }

        public List<int> DeviceIds
        {
            get
            {
                return this.m_deviceIds;
            }

            set
            {
                this.m_deviceIds = value;
            }
        }

        public List<int> GroupIds
        {
            get
            {
                return this.m_groupIds;
            }

            set
            {
                this.m_groupIds = value;
            }
        }

        public List<int> DispatcherIds
        {
            get
            {
                return this.m_dispatcherIds;
            }

            set
            {
                this.m_dispatcherIds = value;
            }
        }

        public override short ParamVersion
        {
            get { return C_VERSION; }
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);

            ((IList<string>)this.m_jobTickets).Serialize(writer);
            ((IList<int>)this.m_deviceIds).Serialize(writer);
            ((IList<int>)this.m_groupIds).Serialize(writer);
            ((IList<int>)this.m_dispatcherIds).Serialize(writer);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            ((IList<string>)this.m_jobTickets).Deserialize(reader);
            ((IList<int>)this.m_deviceIds).Deserialize(reader);
            ((IList<int>)this.m_groupIds).Deserialize(reader);
            ((IList<int>)this.m_dispatcherIds).Deserialize(reader);
        }
    }
}
