/*
 * Holds the settings of a GPS report over a period and a set of devices: a minimum interval,
 * display flags, a culture, radio users and a grouping. WriteParams and ReadParams persist these
 * after the base parameters in one fixed order, and the two methods must keep matching. When
 * street names are wanted and ServerInternetAccess is false, FinishReport fills each record's
 * description with an address looked up from its latitude and longitude, and only then lets the
 * base class finish. That work runs on a queued worker thread, so the report is not yet finished
 * when FinishReport returns.
 */
using System;
using System.IO;
using System.Threading;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Reporting;
using System.Collections.Generic;

namespace CylaVan.Objects.Reporting
{
	public class GPSByFilterReport : ReportByPeriodAndDevices
	{
		#region Constructors

		public GPSByFilterReport(ReportEnum reportType, string reportName)
			: base(reportType, reportName)
		{
		}
        
		public GPSByFilterReport(BinaryReader reader)
            : base(reader)
		{
		}
		#endregion

		#region Public properties
        
		private TimeSpan m_minInterval = TimeSpan.Zero;
		public TimeSpan MinInterval
		{
			get => m_minInterval;
			set => m_minInterval = value;
		}
        
		public bool ShowStreetNames { get; set; }

		public bool ShowCoordinates { get; set; }

		public bool ShowAltitude { get; set; }

		public bool ShowAccuracy { get; set; }
        
		public bool ShowSpeed { get; set; }

		public bool ShowDirection { get; set; }

        public bool ShowRssi { get; set; }
        
        public bool ServerInternetAccess { get; set; }

		public string Culture { get; set; } = string.Empty;

        public List<int> RadioUsers { get; set; } = new List<int>();

        public RadioAllocationReportGrouping Grouping { get; set; }

        #endregion

        #region Overrides of BaseObject

        protected override void FinishReport()
        {
            // The lookups and the base completion run inside this one work item, in this order, so
            // the base class only sees records whose descriptions are already filled.
            ThreadManager.QueueUserWorkItem("GpsByFilterReport/Finish", () =>
            {
                if (ShowStreetNames &&
                    !ServerInternetAccess)
                {
                    // Each record is expected to carry latitude and longitude as doubles. The
                    // lookup result replaces whatever description the record had.
                    foreach (ReportDataRecord rec in GetSingleReportRecords())
                    {
                        rec["description"] = 
                            GPSByFilterHelper.GetAddress((double) rec["latitude"],
                                                         (double) rec["longitude"],
                                                         out bool usedInternet);

                        // Only lookups that went over the internet are followed by a 20 ms pause.
                        // This spaces out consecutive online lookups, while other lookups run back
                        // to back.
                        if (usedInternet)
                        {
                            Thread.Sleep(20);
                        }
                    }
                }

                base.FinishReport();
            });
        }

        public override short ParamVersion => C_VERSION;

		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);
			// The interval is truncated to whole seconds as an Int32, so 90.7 seconds is written
			// as 90 and read back as exactly 90 seconds.
			writer.Write((Int32)m_minInterval.TotalSeconds);
			writer.Write(ShowStreetNames);
			writer.Write(ShowCoordinates);
			writer.Write(ShowAltitude);
			writer.Write(ShowAccuracy);
			writer.Write(ShowSpeed);
			writer.Write(ShowDirection);
			writer.Write(ServerInternetAccess); 
			writer.Write(Culture);
			writer.Write(ShowRssi);
            RadioUsers.Serialize(writer);
            writer.Write((Int32)Grouping);
        }

        private const short C_VERSION = 3;

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            m_minInterval = TimeSpan.FromSeconds(reader.ReadInt32());
            ShowStreetNames = reader.ReadBoolean();
            ShowCoordinates = reader.ReadBoolean();
            ShowAltitude = reader.ReadBoolean();
            ShowAccuracy = reader.ReadBoolean();
            ShowSpeed = reader.ReadBoolean();
            ShowDirection = reader.ReadBoolean();
            ServerInternetAccess = reader.ReadBoolean();
            Culture = reader.ReadString();
            // Version 1 streams end after Culture, so ShowRssi keeps its current value. Version 3
            // adds the radio user list and the grouping.
            if (version >= 2)
            {
                ShowRssi = reader.ReadBoolean();
            }
            if (version >= 3)
            {
                RadioUsers.Deserialize(reader);
                Grouping = (RadioAllocationReportGrouping) reader.ReadInt32();
            }
        }

        #endregion
    }
}
