using System;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Monitoring
{
    /// <summary>
    /// One log line of a repeater: which repeater, when, and the text.
    /// </summary>
    public class LogRecord : ISerializableObject
    {
        public LogRecord() { }

        public LogRecord(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid RepeaterId { get; set; }
        public DateTime Time { get; set; }
        public string Message { get; set; } = string.Empty;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(RepeaterId.ToByteArray());
            writer.Write(Time.Ticks);
            writer.Write(Message ?? string.Empty);
        }

        public void Deserialize(BinaryReader reader)
        {
            RepeaterId = new Guid(reader.ReadBytes(16));
            Time = new DateTime(reader.ReadInt64());
            Message = reader.ReadString();
        }
    }
}
