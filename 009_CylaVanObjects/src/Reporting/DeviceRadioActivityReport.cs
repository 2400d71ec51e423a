/*
 * Holds the parameters of a radio-activity report on top of the period and device selection of
 * ReportByPeriodAndDevices. The parameters are a flag set of event kinds, a text filter and four
 * print options. WriteParams appends them after the base fields and ReadParams reads them back in
 * the same order. The version is not checked, so both sides always use the one layout shown.
 */
using System;
using System.IO;
using CylaVan.Objects.Users;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class DeviceRadioActivityReport : ReportByPeriodAndDevices
    {
        /// <summary>
        /// Bit flags that can be combined. For example AllCall | PrivateCall gives 1 + 4 = 5, and
        /// WriteParams stores that value as one Int32.
        /// </summary>
        [Flags]
        public enum ReportEvents : int
        {
            AllCall = 1,
            GroupCall = 2,
            PrivateCall = 4,
            PhoneCall = 8,
            TextMessages = 16,
            Telemetry = 32,
            Registration = 64,
            CallAlert = 128,
            EmergencyAlert = 256,
            SendStatus = 512,
            ConferenceCall = 1024,
        }
        private const short C_VERSION = 1;

        public DeviceRadioActivityReport(ReportEnum reportType,string reportName) : base(reportType, reportName)
        {
        }

        public DeviceRadioActivityReport(BinaryReader reader) : base(reader)
        {
        }

        private ReportEvents m_events;
        /// <summary>
        /// Starts empty because BinaryWriter.Write(string) throws on null. Setting Filter to null
        /// makes WriteParams fail.
        /// </summary>
        private string m_filter = string.Empty;
        private bool m_printNotes;
        private bool m_printLocation;
        private bool m_showStreetNames;
        private bool m_serverInternetAccess;

        public ReportEvents Events
        {
            get => m_events;
            set => m_events = value;
        }

        public string Filter
        {
            get => m_filter;
            set => m_filter = value; 
        }

        public bool PrintNotes
        {
            get => m_printNotes;
            set => m_printNotes = value;
        }

        public bool PrintLocation
        {
            get => m_printLocation;
            set => m_printLocation = value;
        }

        public bool ShowStreetNames
        {
            get => m_showStreetNames;
            set => m_showStreetNames = value;
        }

        public bool ServerInternetAccess
        {
            get => m_serverInternetAccess;
            set => m_serverInternetAccess = value;
        }

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write((int)m_events);
            writer.Write(m_filter);
            writer.Write(m_printNotes);
            writer.Write(m_printLocation);
            // The server-access flag is written before the street-names flag. This differs from
            // the order the properties are declared in, and ReadParams has to match it.
            writer.Write(m_serverInternetAccess);
            writer.Write(m_showStreetNames);
        }
        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            // Any Int32 is cast without checking. Bits outside the declared flags survive the
            // round trip unchanged.
            m_events = (ReportEvents)reader.ReadInt32();
            m_filter = reader.ReadString();
            m_printNotes = reader.ReadBoolean();
            m_printLocation = reader.ReadBoolean();
            m_serverInternetAccess = reader.ReadBoolean();
            m_showStreetNames = reader.ReadBoolean();
        }
        }
}
