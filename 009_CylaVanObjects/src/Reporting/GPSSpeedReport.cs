/*
 * Stores the averaging interval and GPS correction settings of a speed report and persists them
 * after the base parameters. The correction parameters appear in the stream only when AutoCorrect
 * is true. The boolean written just before them therefore decides whether ReadParams reads that
 * block.
 */
using System;
using System.IO;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class GPSSpeedReport : ReportByPeriodAndDevices
	{
		#region Constructors

		public GPSSpeedReport(ReportEnum reportType, string reportName) : 
            base(reportType, reportName)
		{
		}
		
        public GPSSpeedReport(BinaryReader reader)
            : base(reader)
        {
        }

		#endregion

		#region Properties

		private TimeSpan m_avgInterval = TimeSpan.Zero;

		public TimeSpan AvgInterval
		{
			get => m_avgInterval; 
			set => m_avgInterval = value;
		}

		private bool m_autoCorrect = true;

		public bool AutoCorrect
		{
			get => m_autoCorrect; 
			set => m_autoCorrect = value;
		}

		private GPSCorrectParams m_correctParams = new GPSCorrectParams();

		public GPSCorrectParams GPSCorrectParams
		{
			get => m_correctParams; 
			set => m_correctParams = value;
		}

		#endregion

		#region Overrides of BaseObject

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);
			// Only whole seconds are kept, because the Int32 cast truncates any fraction.
			writer.Write((Int32)m_avgInterval.TotalSeconds);
			writer.Write(m_autoCorrect);
			if (m_autoCorrect)
			{
				m_correctParams.Serialize(writer);
			}
		}

        private const short C_VERSION = 1;

        public override void ReadParams(BinaryReader reader, short version)
		{
            base.ReadParams(reader, version);
            m_avgInterval = TimeSpan.FromSeconds(reader.ReadInt32());
			m_autoCorrect = reader.ReadBoolean();
			// When the flag just read is false, m_correctParams keeps whatever values it already
			// held.
			if (m_autoCorrect)
			{
				m_correctParams.Deserialize(reader);
			}
		}

        #endregion
    }
}
