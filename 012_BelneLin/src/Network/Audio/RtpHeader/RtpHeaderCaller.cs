/*
 * A header extension that describes who requested the audio: a one-byte type, a 24-bit big-endian
 * ID, then a UTF-8 name that fills the rest of the body.
 */
using System;
using System.Text;

namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок с данными о запрашиваемом голосовании - Caller ID
    /// </summary>
    public class RtpHeaderCaller : RtpHeader
    {
        public enum CallerTypes
        {
            Unknown = 0,
            Service = 1,
            Dispatcher = 2,
            Radio = 3,
            Phone = 4
        }

        public RtpHeaderCaller() : base(RtpHeaderTypes.Caller)
        {
        }

        public override int Length
        {
            // Four fixed bytes plus the name's UTF-8 size, capped at 0x64 bytes. Example: a
            // 10-byte name gives 14, and a 150-byte name gives 104.
            get { return 4 + Math.Min(0x64, Encoding.UTF8.GetByteCount(CallerName ?? string.Empty)); }
        }

        /// <summary>
        /// Тип запросившего объекта
        /// </summary>
        public CallerTypes CallerType { get; set; }
        /// <summary>
        /// ID запросившего объекта
        /// </summary>
        public uint CallerId { get; set; }
        /// <summary>
        /// Имя запросившего объекта
        /// </summary>
        public string CallerName { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"{base.ToString()} (Type={CallerType}, Id={CallerId}, Name={CallerName})";
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
            data[offset] = (byte)CallerType;
            // The ID occupies three bytes, so only values up to 0xFFFFFF fit.
            Common.ConverterBinaryBE.WriteUInt24(data, offset + 1, CallerId);
            // Copies length - 4 bytes of the encoded name, so a name over the cap is cut at that
            // byte count, possibly in the middle of a multi-byte character.
            Buffer.BlockCopy(Encoding.UTF8.GetBytes(CallerName ?? string.Empty), 0, data, offset + 4, length - 4);
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
            // Rejects a body shorter than the four fixed bytes or one that runs past the array; an
            // empty name is valid.
            if (length < 4 || offset < 0 || length > data.Length - offset)
                throw new ArgumentOutOfRangeException(nameof(length));

            CallerType = (CallerTypes)data[offset];
            CallerId = Common.ConverterBinaryBE.ReadUInt24(data, offset + 1);
            CallerName = Encoding.UTF8.GetString(data, offset + 4, length - 4);
        }
    }
}
