using BelneLin.Common;
using System.Collections.Generic;

namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок с данным о голосовой активности
    /// </summary>
    public class RtpHeaderVoiceActivity : RtpHeader
    {
        public RtpHeaderVoiceActivity() : base(RtpHeaderTypes.VoiceActivity)
        {
        }

        public override int Length
        {
            // The body has two 2-byte counts plus 4 bytes per channel. Two Voice entries and one
            // Data entry give (2+1)*4+4 = 16.
            get { return (Voice.Count + Data.Count) * 4 + 4; }
        }

        /// <summary>
        /// Список внутренних имен каналов, по которым идет голосовая активность с пользователей
        /// </summary>
        public List<uint> Voice { get; } = new List<uint>();

        /// <summary>
        /// Список внутренних имен каналов, по которым передаются данные
        /// </summary>
        public List<uint> Data { get; } = new List<uint>();

        public override string ToString()
        {
            return base.ToString() + " (Data=" + ConverterString.ListToString(Data) + "; Voice=" + ConverterString.ListToString(Voice) + ")";
        }

        /// <summary>
        /// Data is written before Voice, and Deserialize reads them in the same order. Each count
        /// is cast to ushort, so a list may hold at most 65535 entries.
        /// </summary>
        public override void Serialize(byte[] data, int offset, int length)
        {
            // количество из массива Data
            ConverterBinaryBE.WriteUInt16(data, offset, (ushort)Data.Count);
            offset += 2;

            // данные из массива Data
            foreach (uint d in Data)
            {
                ConverterBinaryBE.WriteUInt32(data, offset, d);
                offset += 4;
            }

            // количество из массива Voice
            ConverterBinaryBE.WriteUInt16(data, offset, (ushort)Voice.Count);
            offset += 2;

            // данные из массива Voice
            foreach (uint v in Voice)
            {
                ConverterBinaryBE.WriteUInt32(data, offset, v);
                offset += 4;
            }
        }

        /// <summary>
        /// The counts come from the bytes, not from length. Both lists are cleared first, so a
        /// reused instance does not accumulate entries.
        /// </summary>
        public override void Deserialize(byte[] data, int offset, int length)
        {
            // чтение Data
            Data.Clear();
            int c = ConverterBinaryBE.ReadUInt16(data, offset);
            offset += 2;
            for (int i = 0; i < c; i++)
            {
                Data.Add(ConverterBinaryBE.ReadUInt32(data, offset));
                offset += 4;
            }

            // чтение Voice
            Voice.Clear();
            c = ConverterBinaryBE.ReadUInt16(data, offset);
            offset += 2;
            for (int i = 0; i < c; i++)
            {
                Voice.Add(ConverterBinaryBE.ReadUInt32(data, offset));
                offset += 4;
            }
        }
    }
}
