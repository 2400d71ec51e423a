using System.Collections.Generic;
using System.IO;

namespace GALVETIX.Audio
{
    /// <summary>
    /// A selective-call tone a radio group answers to: the kind of signalling, the code it
    /// sends, tone and pause lengths (ms) and the signal table the code is played with.
    /// </summary>
    public class ToneInfo
    {
        public enum SignalTypes : byte
        {
            QuickCall,
            Select5,
        }

        /// <summary>One tone of the signal table: its frequency (Hz) and length (ms).</summary>
        public class SignalInfo
        {
            /// <param name="version">version of the record the signal is read from</param>
            public SignalInfo(short version, BinaryReader reader)
            {
                Frequency = reader.ReadUInt16();
                Duration = reader.ReadUInt16();
            }

            public ushort Frequency { get; set; }

            public ushort Duration { get; set; }

            public void Serialize(BinaryWriter writer)
            {
                writer.Write(Frequency);
                writer.Write(Duration);
            }
        }

        private const short C_VERSION = 2;

        public SignalTypes SignalType { get; set; }

        public string Code { get; set; } = string.Empty;

        public ushort Duration { get; set; }

        public ushort Pause { get; set; }

        public List<SignalInfo> Signals { get; } = new List<SignalInfo>();

        /// <summary>The quick-call number the code stands for (0 when the code is not a number).</summary>
        public int QuickCallId => int.TryParse(Code, out var id) ? id : 0;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)SignalType);
            writer.Write(Code ?? string.Empty);
            writer.Write(Duration);
            writer.Write(Pause);
            writer.Write((ushort)Signals.Count);
            foreach (var signal in Signals) signal.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadInt16();
            SignalType = (SignalTypes)reader.ReadByte();
            Code = reader.ReadString();
            Duration = reader.ReadUInt16();
            Pause = reader.ReadUInt16();
            Signals.Clear();
            for (int i = reader.ReadUInt16(); i > 0; i--) Signals.Add(new SignalInfo(version, reader));
        }
    }
}
