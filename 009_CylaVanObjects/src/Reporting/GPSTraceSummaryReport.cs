/*
 * Holds the settings of a GPS trace summary over a period: its own device id list, correction
 * parameters, stop thresholds and radio users, persisted after the base parameters. Because the
 * base class here is ReportByPeriodBase, this class writes the device ids itself, as a count
 * followed by each Int32. The correction block appears only when AutoCorrect is true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Reporting;
using BelneLin.Helpers;

namespace CylaVan.Objects.Reporting
{
	public class GPSTraceSummaryReport : ReportByPeriodBase
	{
		#region Constructors

		public GPSTraceSummaryReport(ReportEnum reportType, string reportName) : 
            base(reportType, reportName)
		{
		}

		public GPSTraceSummaryReport(BinaryReader reader)
            : base(reader)
        {
        }

		#endregion

		#region Public properties

		public GPSCorrectParams GPSCorrectParams { get; set; } = new GPSCorrectParams();

        public TimeSpan MinStopInterval { get; set; } = TimeSpan.Zero;

		public bool AutoCorrect { get; set; }

		public int MinStopDistance { get; set; }

		public List<int> DevicesID { get; set; } = new List<int>();

        public List<int> RadioUsers { get; set; } = new List<int>();

        private const short C_VERSION = 2;

        public override short ParamVersion => 2;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write(DevicesID.Count);
            foreach (int id in DevicesID)
            {
                writer.Write(id);
            }
            writer.Write(AutoCorrect);
            if (AutoCorrect)
            {
                GPSCorrectParams.Serialize(writer);
            }
            writer.Write((Int32) MinStopInterval.TotalSeconds);
			writer.Write(MinStopDistance);
            RadioUsers.Serialize(writer);
        }

		public override void ReadParams(BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);
            int count = reader.ReadInt32();
            // Clearing first makes the stored ids replace any ids already in the list. A count of
            // zero leaves the list empty.
            DevicesID.Clear();
            for (int i=0; i<count; i++)
            {
                DevicesID.Add(reader.ReadInt32());
            }
            AutoCorrect = reader.ReadBoolean();
            if (AutoCorrect)
            {
                GPSCorrectParams.Deserialize(reader);
            }
            // The interval is stored as whole seconds, so a fractional interval comes back
            // truncated.
            MinStopInterval = TimeSpan.FromSeconds(reader.ReadInt32());
            MinStopDistance = reader.ReadInt32();
            // Version 1 streams end here, leaving RadioUsers as it was.
            if (version >= 2)
            {
                RadioUsers.Deserialize(reader);
            }
        }

        #endregion
    }
}
