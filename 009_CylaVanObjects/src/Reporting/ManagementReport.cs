/*
 * Holds the options for management reports over a period and devices: restricted map areas, report
 * type, minimum stop distance, per-region speed limits, status filters, severity bands and GPS
 * correction settings. WriteParams appends them after the base parameters and ReadParams reads
 * them back in the same order. The version decides between the old and new polygon layout and
 * skips fields that older data lacks. MgmtReportSeverity is a severity band with a range, colour
 * and description that serializes itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CylaVan.Objects.Map;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Reports.Filters;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    public class ManagementReport : ReportByPeriodAndDevices
    {
        private const short C_VERSION = 5;

        private List<RestrictedMapObject> m_mapPolygons = new List<RestrictedMapObject>();
        /// <summary>
        /// Defaults to LengthPerMonth until set or read.
        /// </summary>
        private ManagementReportType m_managementReportType = ManagementReportType.LengthPerMonth;
        private int m_minStopDistance;
        /// <summary>
        /// Maps region id to speed limit. Keys are unique, so writing them and reading them back
        /// cannot clash.
        /// </summary>
        private Dictionary<int, double> m_regionSpeedLimits = new Dictionary<int, double>();
        private List<DeviceStatusFilter> m_statusFilter = new List<DeviceStatusFilter>();
        private bool m_isExtended;
        private List<MgmtReportSeverity> m_severities = new List<MgmtReportSeverity>();
        private bool m_autoCorrect;
        /// <summary>
        /// Written and read only when m_autoCorrect is true; otherwise these settings are not
        /// saved.
        /// </summary>
        private GPSCorrectParams m_correctParams = new GPSCorrectParams();

        public ManagementReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public ManagementReport(BinaryReader reader)
            : base(reader)
        {
        }

        public List<RestrictedMapObject> MapPolygons
        {
            get
            {
                return this.m_mapPolygons;
            }

            set
            {
                this.m_mapPolygons = value;
            }
        }

        public ManagementReportType ManagementReportType
        {
            get
            {
                return this.m_managementReportType;
            }

            set
            {
                this.m_managementReportType = value;
            }
        }

        public int MinStopDistance
        {
            get
            {
                return this.m_minStopDistance;
            }

            set
            {
                this.m_minStopDistance = value;
            }
        }

        public Dictionary<int, double> RegionSpeedLimits
        {
            get
            {
                return this.m_regionSpeedLimits;
            }

            set
            {
                this.m_regionSpeedLimits = value;
            }
        }

        public List<DeviceStatusFilter> StatusFilter
        {
            get
            {
                return this.m_statusFilter;
            }

            set
            {
                this.m_statusFilter = value;
            }
        }

        public bool IsExtended
        {
            get
            {
                return this.m_isExtended;
            }
            set
            {
                this.m_isExtended = value;
            }
        }

        public List<MgmtReportSeverity> Severities
        {
            get
            {
                return this.m_severities;
            }
            set
            {
                this.m_severities = value;
            }
        }

        public bool AutoCorrect
        {
            get
            {
                return this.m_autoCorrect;
            }
            set
            {
                this.m_autoCorrect = value;
            }
        }

        public GPSCorrectParams GPSCorrectParams
        {
            get
            {
                return m_correctParams;
            }
            set
            {
                m_correctParams = value;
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

            // Polygons are stored as a count followed by each object through
            // RestrictedObjectSerialize, which is the layout ReadParams expects from version 5.
            writer.Write(this.m_mapPolygons.Count);
            foreach (var polyg in this.m_mapPolygons)
            {
                RestrictedMapObject.RestrictedObjectSerialize(polyg, writer);
            }

            // The type is narrowed to short and read back with ReadInt16, so its values must fit
            // in 16 bits.
            writer.Write((short)this.m_managementReportType);
            writer.Write(this.m_minStopDistance);
            // Speed limits are a count followed by int key and double value pairs, so {12: 50.0}
            // becomes 1, 12, 50.0.
            writer.Write(this.m_regionSpeedLimits.Count);
            foreach (var kvp in this.m_regionSpeedLimits)
            {
                writer.Write(kvp.Key);
                writer.Write(kvp.Value);
            }
            IOExtensions.Write<DeviceStatusFilter>(writer, this.m_statusFilter);
            writer.Write(m_isExtended);
            IOExtensions.Write<MgmtReportSeverity>(writer, this.m_severities);
            writer.Write(m_autoCorrect);
            // GPSCorrectParams is written only when auto-correct is on, and ReadParams reads it
            // only under the same flag, which keeps both sides aligned.
            if (m_autoCorrect)
            {
                m_correctParams.Serialize(writer);
            }
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            if (version < 5)
            {
                // Data before version 5 stores MapPolygon items; OfType keeps only those that are
                // RestrictedMapObject and drops the rest.
                this.m_mapPolygons = reader.ReadListOfItems<MapPolygon>().OfType<RestrictedMapObject>().ToList();
            }
            else
            {
                // From version 5, each area is read with RestrictedObjectDeserialize, mirroring
                // WriteParams, and added to the current list.
                var count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    this.m_mapPolygons.Add(RestrictedMapObject.RestrictedObjectDeserialize(reader));
                }
            }

            this.m_managementReportType = (ManagementReportType)reader.ReadInt16();
            this.m_minStopDistance = reader.ReadInt32();

            // Cleared before reading so a reused instance does not keep earlier limits.
            // Dictionary.Add throws on a repeated region id.
            this.m_regionSpeedLimits.Clear();
            {
                var count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int key = reader.ReadInt32();
                    double value = reader.ReadDouble();
                    this.m_regionSpeedLimits.Add(key, value);
                }
            }

            // Version 2 reads status filters and IsExtended, version 3 severities, and version 4
            // auto-correct. For version 1 data, all of these keep their current values.
            if (version > 1)
            {
                this.m_statusFilter = reader.ReadListOfItems<DeviceStatusFilter>();
                this.m_isExtended = reader.ReadBoolean();
            }
            if (version > 2)
            {
                this.m_severities = reader.ReadListOfItems<MgmtReportSeverity>();
            }
            if (version > 3)
            {
                this.m_autoCorrect = reader.ReadBoolean();
                // Correction parameters are read only if the flag just read is true, matching the
                // write side; m_correctParams is filled in place.
                if (m_autoCorrect)
                {
                    m_correctParams.Deserialize(reader);
                }
            }
        }
    }

    /// <summary>
    /// A severity band: a Min to Max range with a colour and a description, serialized as two
    /// doubles, an ARGB int and a string.
    /// </summary>
    public class MgmtReportSeverity : ISerializableObject
    {
        /// <summary>
        /// A shared default band covering 0 to 100 in white with no description. It is one static
        /// instance, so changing its properties affects every place that reads it.
        /// </summary>
        public static MgmtReportSeverity Empty = new MgmtReportSeverity()
        {
            Color = Color.White,
            Description = string.Empty,
            Min = 0,
            Max = 100
        };

        public double Min { get; set; }
        public double Max { get; set; }
        public Color Color { get; set; }
        public string Description { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Min);
            writer.Write(Max);
            // The colour is stored as its ARGB int. Color.FromArgb on read gives the same ARGB
            // value but not a named colour, so a restored Color.White does not compare equal to
            // Color.White.
            writer.Write(Color.ToArgb());
            writer.Write(Description);
        }

        public void Deserialize(BinaryReader reader)
        {
            Min = reader.ReadDouble();
            Max = reader.ReadDouble();
            Color = Color.FromArgb(reader.ReadInt32());
            Description = reader.ReadString();
        }

        /// <summary>
        /// Returns the colour as an ARGB int, the same value Serialize writes.
        /// </summary>
        public int GetArgbColor()
        {
            return Color.ToArgb();
        }
    }
}
