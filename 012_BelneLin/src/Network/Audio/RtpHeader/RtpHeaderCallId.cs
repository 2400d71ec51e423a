/*
 * A header extension that carries a call's 16-byte GUID, copied directly into and out of the
 * payload.
 */
using System;

namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок с уникальным идентификатором вызова
    /// </summary>
    public class RtpHeaderCallId : RtpHeader
    {
        public RtpHeaderCallId() : base(RtpHeaderTypes.CallId)
        {
        }

        public override int Length
        {
            get { return 16; } // GUID length
        }

        /// <summary>
        /// Уникальный идентификатор вызова
        /// </summary>
        public Guid CallId { get; set; } = Guid.Empty;

        public override string ToString()
        {
            return $"{base.ToString()} (CallId={CallId})";
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
            // Guid.ToByteArray stores its first three fields little-endian; the bytes read back
            // correctly through new Guid(byte[]) in Deserialize.
            Buffer.BlockCopy(CallId.ToByteArray(), 0, data, offset, 16);
        }

        /// <summary>
        /// Reads exactly 16 bytes from the offset, whatever length is passed.
        /// </summary>
        public override void Deserialize(byte[] data, int offset, int length)
        {
            byte[] src = new byte[16];
            Buffer.BlockCopy(data, offset, src, 0, 16);
            CallId = new Guid(src);
        }
    }
}
