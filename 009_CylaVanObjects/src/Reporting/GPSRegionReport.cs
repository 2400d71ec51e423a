/*
 * Keeps the regions, a minimum duration and radio users for a region report over a period and
 * devices, and persists them after the base parameters. Regions are written as a count followed by
 * each object's own serialization. ReadParams picks one of three region formats according to the
 * stored version. The minimum duration is stored as raw ticks, so it round-trips without rounding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class GPSRegionReport : ReportByPeriodAndDevices
	{
        #region Constructors

        public GPSRegionReport(ReportEnum reportType, string reportName)
			: base(reportType, reportName)
		{
		}
        
        public GPSRegionReport(BinaryReader reader)
            : base(reader)
        {
        }

		#endregion

		#region Properties

		public string RegionName{ get; set; } = string.Empty;

		public List<RestrictedMapObject> Regions{ get; set;} = new List<RestrictedMapObject>();

		private TimeSpan m_minDuration;
		public TimeSpan MinDuration
		{
			get => m_minDuration; 
			set => m_minDuration = value;
		}

        public List<int> RadioUsers { get; set; } = new List<int>();
        #endregion

        #region Overrides of BaseObject

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(Regions.Count);
            foreach (var region in Regions)
            {
                ((ObjectBase<int>)region).Serialize(writer);
            }

            writer.Write(m_minDuration.Ticks);
            RadioUsers.Serialize(writer);
        }

        private const short C_VERSION = 4;

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            var regionsCount = reader.ReadInt32();
            // Reading replaces the list rather than adding to it.
            Regions.Clear();
            for (var i=0; i<regionsCount; i++)
            {
                RestrictedMapObject region;
                // Streams older than version 3 held only polygons, read with either the old or the
                // current polygon layout. From version 3, BaseGpsMapObject.Create builds the
                // object from the stream, and the cast throws InvalidCastException if the result
                // is not a RestrictedMapObject.
                if (version < 2)
                {
                    region = new MapPolygon();
                    region.DeserializeOld(reader);
                }
                else if (version == 2)
                {
                    region = new MapPolygon();
                    region.Deserialize(reader);
                }
                else
                {
                    region = (RestrictedMapObject)BaseGpsMapObject.Create(reader); 
                }
                Regions.Add(region);
            }

            m_minDuration = TimeSpan.FromTicks(reader.ReadInt64()); 
            // Only version 4 and later streams carry radio users.
            if (version > 3)
            {
                RadioUsers.Deserialize(reader);
            }
        }

        #endregion
    }
}
