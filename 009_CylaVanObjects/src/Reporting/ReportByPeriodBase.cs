/*
 * Adds a begin date and an end date to a report's parameters and stores them after the base
 * report's parameters. WriteParams always emits a class version byte before the two dates.
 * ReadParams uses that byte to choose between the old raw Int64 layout and the current DateTimeEx
 * layout. After reading, both dates take the report's TimeZone.
 */
using System;
using System.IO;

using BelneLin.Reporting;
using GALVETIX.Time;


namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Base class for reports with date period
    /// </summary>
    public abstract class ReportByPeriodBase : ReportBase
    {
        /// <summary>
        /// Class version
        /// </summary>
        private const byte C_VERSION = 2;

        /// <summary>
        /// Both dates start at DateTimeEx.MinValue until they are set or read.
        /// </summary>
        private DateTimeEx m_dateBeg = DateTimeEx.MinValue;
        private DateTimeEx m_dateEnd = DateTimeEx.MinValue;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportType">Type of the report</param>
        /// <param name="reportName">Name of the report</param>
        public ReportByPeriodBase(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public ReportByPeriodBase(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Initial date of report
        /// </summary>
        public DateTimeEx DateBeg
        {
            get => m_dateBeg;
            set => m_dateBeg = value;
        }

        /// <summary>
        /// Final date of report
        /// </summary>
        public DateTimeEx DateEnd
        {
            get => m_dateEnd;
            set => m_dateEnd = value;
        }

        #endregion

        #region Methods

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);

            // C_VERSION is written before the dates so that ReadParams can tell this layout from
            // older ones.
            writer.Write(C_VERSION);
            writer.Write(m_dateBeg);
            writer.Write(m_dateEnd);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            // A stream whose version is 0 carries no class version byte, so objectVersion stays 0
            // and the old layout is read. A stored byte below 2 also selects the old layout.
            var objectVersion = (byte) 0;
            if (version > 0)
                objectVersion = reader.ReadByte();
            if (objectVersion < 2)
            {
                // In the old layout, each date is an Int64 wrapped as a UTC DateTimeEx.
                m_dateBeg = new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc);
                m_dateEnd = new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc);
            }
            else
            {
                m_dateBeg = reader.ReadDateTimeEx(true);
                m_dateEnd = reader.ReadDateTimeEx(true);
            }

            // Applied after either branch, so both dates use the report's TimeZone whichever
            // layout was read.
            m_dateBeg.TimeZone = TimeZone;
            m_dateEnd.TimeZone = TimeZone;
        }
        #endregion //Methods
    }
}
