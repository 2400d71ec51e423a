/*
 * Import status message, serialized as a one-byte command tag followed by a payload chosen by that
 * tag. A Progress message carries only the Progress byte, End carries the duration and report
 * text, and Error carries the error text. Fields that don't belong to the tag are neither written
 * nor read, so on the receiving side they keep their defaults.
 */
using System;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public class ImportResponse : ISerializableObject
    {
        string m_error = string.Empty;
        TimeSpan m_importDuration = TimeSpan.Zero;
        string m_report = string.Empty;
        /// <summary>
        /// Defaults to Progress, so a fresh instance serializes as a progress message.
        /// </summary>
        ImportBeaconFirebirdCommand m_command = ImportBeaconFirebirdCommand.Progress;

        public string Error
        {
            get { return m_error; }
            set { m_error = value; }
        }

        public TimeSpan ImportDuration
        {
            get { return m_importDuration; }
            set { m_importDuration = value; }
        }

        public string Report
        {
            get { return m_report; }
            set { m_report = value; }
        }

        public ImportBeaconFirebirdCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        /// <summary>
        /// A single byte, so the range is 0 to 255. It is written only when the tag is Progress.
        /// </summary>
        public byte Progress { get; set; } 

        #region ISerializableObject Members

        public void Serialize(System.IO.BinaryWriter writer)
        {
            // The tag is written as a byte, so the enum values must fit in 0 to 255 to survive the
            // round trip.
            writer.Write((byte)m_command);
            switch (m_command)
            {
                case ImportBeaconFirebirdCommand.Progress:
                    writer.Write(Progress);
                    break;
                case ImportBeaconFirebirdCommand.End:
                    // The duration goes as raw Int64 ticks; for example, 1.5 seconds is 15,000,000
                    // ticks. new TimeSpan(ticks) rebuilds it exactly.
                    writer.Write(m_importDuration.Ticks);
                    writer.Write(m_report);
                    break;
                case ImportBeaconFirebirdCommand.Error:
                    writer.Write(m_error);
                    break;
            }
        }

        public void Deserialize(System.IO.BinaryReader reader)
        {
            m_command = (ImportBeaconFirebirdCommand)reader.ReadByte();
            switch (m_command)
            {
                case ImportBeaconFirebirdCommand.Progress:
                    Progress = reader.ReadByte();
                    break;
                case ImportBeaconFirebirdCommand.End:
                    m_importDuration = new TimeSpan(reader.ReadInt64());
                    m_report = reader.ReadString();
                    break;
                case ImportBeaconFirebirdCommand.Error:
                    m_error = reader.ReadString();
                    break;
                // An unknown tag reads no payload, so any bytes that follow stay in the stream.
                default:
                    break;
            }
        }

        #endregion
    }
}
