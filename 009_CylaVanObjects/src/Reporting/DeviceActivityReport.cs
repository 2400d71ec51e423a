/*
 * Holds the options for a device activity report over a period and devices: time activity or
 * summary mode, string-keyed status filters, and whether to show days. The parameters are written
 * after the base ones in a fixed order. ReadParams reads them back and uses the version to skip
 * the status filters before version 2 and ShowDays before version 3.
 */
using CylaVan.Objects.Policies;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Reporting
{
    public class DeviceActivityReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 3;

        private bool m_isTimeActivity;
        private bool m_isSummary;
        private Dictionary<string, string> m_statusFilters = new Dictionary<string, string>();

        public DeviceActivityReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public DeviceActivityReport(BinaryReader reader)
            : base(reader)
        {
        }
        
        public bool ShowDays { get; set; }

        public bool IsTimeActivity
        {
            get
            {
                return this.m_isTimeActivity;
            }

            set
            {
                this.m_isTimeActivity = value;
            }
        }

        public bool IsSummary
        {
            get
            {
                return this.m_isSummary;
            }

            set
            {
                this.m_isSummary = value;
            }
        }

        public Dictionary<string, string> StatusFilters
        {
            get
            {
                return this.m_statusFilters;
            }

            set
            {
                this.m_statusFilters = value;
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

            writer.Write(m_isTimeActivity);
            writer.Write(m_isSummary);

            // Filters are stored as a count followed by key and value string pairs, so one filter
            // {"a": "b"} becomes 1, "a", "b". A null value makes BinaryWriter.Write(string) throw.
            writer.Write(m_statusFilters.Count);
            foreach (var kvp in m_statusFilters)
            {
                writer.Write(kvp.Key);
                writer.Write(kvp.Value);
            }
            
            // ShowDays is written last, matching the version > 2 check at the end of ReadParams.
            writer.Write(ShowDays);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            this.m_isTimeActivity = reader.ReadBoolean();
            this.m_isSummary = reader.ReadBoolean();

            if (version > 1)
            {
                // Cleared before filling so that a reused instance holds only the stored filters.
                // Add throws on a repeated key, which data written from a dictionary cannot
                // contain.
                m_statusFilters.Clear();
                int cnt = reader.ReadInt32();
                for (var i = 0; i < cnt; i++)
                {
                    var key = reader.ReadString();
                    var value = reader.ReadString();
                    m_statusFilters.Add(key, value);
                }
            }

            // For older versions, ShowDays keeps its current value, which is false on a fresh
            // instance.
            if (version > 2)
                this.ShowDays = reader.ReadBoolean();
        }
    }
}
