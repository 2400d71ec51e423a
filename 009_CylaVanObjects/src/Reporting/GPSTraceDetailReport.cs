/*
 * Holds the settings of a detailed GPS trace report over a period and devices: correction
 * parameters, stop thresholds, street-name and status filters, drive and stop time flags, radio
 * users and a grouping. WriteParams and ReadParams keep the same field order, and ReadParams skips
 * or leaves untouched the fields that older versions lack. When street names are requested and
 * ServerInternetAccess is false, FinishReport fills row descriptions with looked-up addresses on a
 * queued worker thread, then calls the base completion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Reports;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Common;
using BelneLin.Reporting;
using BelneLin.Helpers;

namespace CylaVan.Objects.Reporting
{
	public class GPSTraceDetailReport : ReportByPeriodAndDevices
	{
		#region Constructors

		public GPSTraceDetailReport(ReportEnum reportType, string reportName) : 
			base(reportType, reportName)
		{
		}
        
		public GPSTraceDetailReport(BinaryReader reader)
            : base(reader)
        {
        }
		#endregion

		#region Public properties

		public GPSCorrectParams GPSCorrectParams { get; set; } = new GPSCorrectParams();

		private TimeSpan m_minStopInterval = TimeSpan.Zero;
		public TimeSpan MinStopInterval
		{
			get => m_minStopInterval;
			set => m_minStopInterval = value;
		}

		public int MinStopDistance { get; set; }

		public bool AutoCorrect { get; set; }

		public bool ServerInternetAccess { get; set; }

		public bool ShowStreetNames { get; set; }

		public string Culture{ get; set; } = string.Empty;

		/// <summary>
		/// ReadParams replaces this list as a whole for version 2 and later streams. For older
		/// streams it keeps its current contents.
		/// </summary>
		public List<DeviceStatusFilter> StatusFilter { get; private set; } = new List<DeviceStatusFilter>();

		public List<int> RadioUsers { get; set; } = new List<int>();

        public RadioAllocationReportGrouping Grouping { get; set; }

        public bool ShowDriveTime { get; set; } = true;

		public bool ShowStopTime { get; set; } = true;

        #endregion

        #region Overrides of BaseObject

        protected override void FinishReport()
        {
            ThreadManager.QueueUserWorkItem("GPSTraceDetailReport/Finish", () =>
            {
                if (ShowStreetNames &&
                    !ServerInternetAccess)
                {
                    // Items that are not ReportDataRecord rows are skipped untouched.
                    foreach (var rec in GetSingleReportRecordsT())
                    {
                        var drive = true;
                        if (rec is ReportDataRecord row)
                        {

                            // A byte action equal to ActionTypes.Drive clears the flag, so those
                            // rows get no address. Rows with any other action, including a
                            // non-byte value, stay eligible. The byte is parsed through its
                            // decimal string, so a value of 2 yields the member whose value is 2.
                            if ((row["action"] is byte) && ((ActionTypes) Enum.Parse(typeof(ActionTypes), ((object) row["action"]).ToString()) == ActionTypes.Drive))
                            {
                                drive = false;
                            }

                            var lat = (double) row["latitude"];
                            var lon = (double) row["longitude"];
                            // Rows whose latitude or longitude is exactly zero are also skipped,
                            // so no lookup is made for them.
                            if (drive && lat != 0 && lon != 0)
                            {
                                row["description"] =
                                    GPSByFilterHelper.GetAddress(lat,
                                                                 lon,
                                                                 out bool usedInternet);

                                // Only lookups that used the internet are followed by a 20 ms
                                // pause.
                                if (usedInternet)
                                {
                                    Thread.Sleep(20);
                                }
                            }
                        }
                    }
                }

                // This runs after all lookups, on the same worker thread, whether or not any
                // lookups were made.
                base.FinishReport();
            });
        }

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(AutoCorrect);
            // The correction block is written only when AutoCorrect is true. ReadParams uses the
            // boolean it has just read to decide whether the block follows.
            if (AutoCorrect)
            {
                GPSCorrectParams.Serialize(writer);
            }
            // The interval is truncated to whole seconds.
            writer.Write((int)m_minStopInterval.TotalSeconds);
			writer.Write(MinStopDistance);
			writer.Write(ShowStreetNames);
            writer.Write(ServerInternetAccess);
            writer.Write(Culture);
			IOExtensions.Write(writer, StatusFilter);
			writer.Write(ShowDriveTime);
			writer.Write(ShowStopTime);
            RadioUsers.Serialize(writer);
            writer.Write((Int32)Grouping);
        }

        private const short C_VERSION = 4;

		public override void ReadParams(BinaryReader reader, short version)
		{
            base.ReadParams(reader, version);
            AutoCorrect = reader.ReadBoolean();
            if (AutoCorrect)
            {
                GPSCorrectParams.Deserialize(reader);
            }
            m_minStopInterval = TimeSpan.FromSeconds(reader.ReadInt32());
            MinStopDistance = reader.ReadInt32();
            // Version 1 streams carry one extra boolean here. It is read and discarded so that the
            // following fields line up.
            if (version == 1)
            {
                reader.ReadBoolean();
            }
            ShowStreetNames = reader.ReadBoolean(); 
            ServerInternetAccess = reader.ReadBoolean();
            Culture = reader.ReadString();
			if (version > 1)
			{
				StatusFilter = IOExtensions.ReadListOfItems<DeviceStatusFilter>(reader);
			}
			// Streams before version 3 leave ShowDriveTime and ShowStopTime at their current
			// values, which are true on a freshly built object.
			if (version > 2)
			{
				ShowDriveTime = reader.ReadBoolean();
				ShowStopTime = reader.ReadBoolean();
			}
            if (version > 3)
            {
                RadioUsers.Deserialize(reader);
                Grouping = (RadioAllocationReportGrouping) reader.ReadInt32();
            }
        }

        #endregion
    }
}
