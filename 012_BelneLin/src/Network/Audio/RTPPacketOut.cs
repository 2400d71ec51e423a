/*
 * Builds an outgoing RTP packet from separate header fields and serializes it on demand. Each
 * setter stores its value and sets m_innerBufferChanged. Render and RenderWithLength both go
 * through toByteArray, under m_syncRender. toByteArray returns the last serialized bytes when
 * nothing changed and the length-prefix mode is the same; otherwise it rewrites them into
 * m_innerBuffer. Subclasses supply and take back that buffer through AllocateBuffer and
 * ReleaseBuffer, and drop it with ClearBuffer. A copy constructor takes its fields from any
 * IRTPPacket, such as a received RTPPacketIn.
 */
using System;
using System.Text;
using BelneLin.Common;
using BelneLin.Network.Audio.RtpHeader;

namespace BelneLin.Network.Audio
{
    // ReSharper disable once CheckNamespace
    public class RTPPacketOut : IRTPPacket
    {
        private bool m_marker;
        private byte m_payloadType;
        private ushort m_sequenceNumber;
        private uint m_timestamp;
        private uint m_ssrc;
        private uint[] m_csrc;
        private bool m_hasHeaderExtention;
        private ushort m_headerExtentionProfile;
        private byte[] m_headerExtentionPayload;
        private byte[] m_payload;

        /// <summary>
        /// Serializes toByteArray calls, which read and rewrite the cache fields below.
        /// </summary>
        private object m_syncRender = new object();
        /// <summary>
        /// Last serialized packet; the array may be longer than the packet, so m_innerBufferLength
        /// holds the valid length.
        /// </summary>
        private byte[] m_innerBuffer;
        private int m_innerBufferLength;
        /// <summary>
        /// Set by any setter that changes a field and cleared after each rebuild.
        /// </summary>
        private bool m_innerBufferChanged;
        /// <summary>
        /// Whether the cached bytes carry the two-byte length prefix; asking for the other form
        /// forces a rebuild.
        /// </summary>
        private bool m_innerBufferWithLength;

        public RTPPacketOut()
        {
        }

        public RTPPacketOut(byte payloadType, byte[] payload)
        {
            m_payloadType = payloadType;
            m_payload = payload;
        }

        public RTPPacketOut(IRTPPacket source)
        {
            m_marker = source.Marker;
            m_payloadType = source.PayloadType;
            m_sequenceNumber = source.SequenceNumber;
            m_timestamp = source.Timestamp;
            m_ssrc = source.SSRC;
            // The payload below is copied into a new array; CSRC and extension payload keep the
            // arrays the source's getters return.
            m_csrc = source.CSRC;
            m_hasHeaderExtention = source.HasHeaderExtention;
            m_headerExtentionProfile = source.HeaderExtentionProfile;
            m_headerExtentionPayload = source.HeaderExtentionPayload;

            if (source.Payload != null)
            {
                m_payload = new byte[source.Payload.Length];
                Buffer.BlockCopy(source.Payload, 0, m_payload, 0, m_payload.Length);
            }
        }

        public byte Version
        {
            // Fixed at 2; toByteArray writes 0x80 into the first byte to match.
            get { return 2; }
        }

        public bool Marker
        {
            get { return m_marker; }
            set
            {
                // Scalar setters mark the cache stale only when the value differs, so assigning
                // the same value keeps the cached bytes.
                if (m_marker != value)
                {
                    m_marker = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public byte PayloadType
        {
            get { return m_payloadType; }
            set
            {
                if (m_payloadType != value)
                {
                    m_payloadType = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public ushort SequenceNumber
        {
            get { return m_sequenceNumber; }
            set
            {
                if (m_sequenceNumber != value)
                {
                    m_sequenceNumber = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public uint Timestamp
        {
            get { return m_timestamp; }
            set
            {
                if (m_timestamp != value)
                {
                    m_timestamp = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public uint SSRC
        {
            get { return m_ssrc; }
            set
            {
                if (m_ssrc != value)
                {
                    m_ssrc = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public uint[] CSRC
        {
            get { return m_csrc; }
            set
            {
                // Array setters mark the cache stale on every assignment, including the same array
                // again; this is how edits made inside the array reach the next render.
                m_csrc = value;
                m_innerBufferChanged = true;
            }
        }

        public bool HasHeaderExtention
        {
            get { return m_hasHeaderExtention; }
            set
            {
                if (m_hasHeaderExtention != value)
                {
                    m_hasHeaderExtention = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public ushort HeaderExtentionProfile
        {
            get { return m_headerExtentionProfile; }
            set
            {
                if (m_headerExtentionProfile != value)
                {
                    m_headerExtentionProfile = value;
                    m_innerBufferChanged = true;
                }
            }
        }

        public byte[] HeaderExtentionPayload
        {
            get { return m_headerExtentionPayload; }
            set
            {
                m_headerExtentionPayload = value;
                m_innerBufferChanged = true;
            }
        }

        public byte[] Payload
        {
            get { return m_payload; }
            set
            {
                m_payload = value;
                m_innerBufferChanged = true;
            }
        }

        public int PayloadLength
        {
            get { return m_payload != null ? m_payload.Length : 0; }
        }

        public RTPBuffer Render()
        {
            return toByteArray(false);
        }

        public RTPBuffer RenderWithLength()
        {
            return toByteArray(true);
        }

        private RTPBuffer toByteArray(bool withLen)
        {
            lock (m_syncRender)
            {
                // если запрошен буфер той же длины что и предыдущий, то можно отдать из кеша
                if (m_innerBuffer != null && !m_innerBufferChanged &&
                    m_innerBufferWithLength == withLen)
                {
                    // Cache hit: the earlier bytes are returned without rebuilding.
                    return new RTPBuffer(m_innerBuffer, m_innerBufferLength);
                }

                // вычисление размера буфера
                int packetLength = 12;
                if (m_hasHeaderExtention)
                {
                    packetLength += 4; // header extention profile (2 bytes) + header extention length (2 bytes)
                    if (m_headerExtentionPayload != null)
                    {
                        // ищем ближайшее порядковое кратное 4
                        packetLength += ((m_headerExtentionPayload.Length + 3)/4)*4;
                    }
                }
                if (m_csrc != null)
                {
                    packetLength += (sizeof (uint)*m_csrc.Length);
                }
                if (m_payload != null)
                {
                    packetLength += m_payload.Length;
                }

                int offset = 0;

                if (withLen)
                {
                    packetLength += 2;
                    offset = 2;
                }

                // A buffer too small is handed to ReleaseBuffer and replaced through
                // AllocateBuffer. One big enough is reused and zeroed, because the header bits
                // below are ORed in and the extension padding must read as zero.
                if (m_innerBuffer == null || m_innerBuffer.Length < packetLength)
                {
                    if (m_innerBuffer != null)
                    {
                        ReleaseBuffer(m_innerBuffer);
                    }
                    m_innerBuffer = AllocateBuffer(packetLength);
                }
                else
                {
                    Array.Clear(m_innerBuffer, 0, m_innerBuffer.Length);
                }

                // заполняем заголовок
                m_innerBuffer[offset] |= 0x80;
                // 0x80 just set is version 2 in the top bits; the X flag and the CSRC count in the
                // low four bits are ORed in next.
                if (m_hasHeaderExtention)
                {
                    m_innerBuffer[offset] |= 0x10;
                }

                if (m_csrc != null)
                {
                    m_innerBuffer[offset] |= (byte) (m_csrc.Length & 0x0f);
                }

                if (m_marker)
                {
                    m_innerBuffer[offset + 1] |= 0x80;
                }
                // The payload type fills the low seven bits of byte 1, below the marker bit.
                m_innerBuffer[offset + 1] |= (byte) (m_payloadType & 0x7f);

                // Sequence number, timestamp and SSRC follow big-endian at offsets 2, 4 and 8 from
                // the packet start.
                ConverterBinaryBE.WriteUInt16(m_innerBuffer, offset + 2, m_sequenceNumber);
                ConverterBinaryBE.WriteUInt32(m_innerBuffer, offset + 4, m_timestamp);
                ConverterBinaryBE.WriteUInt32(m_innerBuffer, offset + 8, m_ssrc);

                offset += 12;

                if (m_csrc != null)
                {
                    // At most 16 CSRC words are written.
                    for (int i = 0; i < m_csrc.Length && i < 16; i++)
                    {
                        ConverterBinaryBE.WriteUInt32(m_innerBuffer, offset, m_csrc[i]);
                        offset += 4;
                    }
                }

                if (m_hasHeaderExtention)
                {
                    ConverterBinaryBE.WriteUInt16(m_innerBuffer, offset, m_headerExtentionProfile);
                    // The length field counts 32-bit words rounded up, so 5 bytes give 2 words,
                    // and the 3 bytes after the copied data are left as padding.
                    int headerExtensionPayloadLength =
                        m_headerExtentionPayload == null ? 0 : (m_headerExtentionPayload.Length + 3)/4;
                    ConverterBinaryBE.WriteUInt16(m_innerBuffer, offset + 2, (ushort) headerExtensionPayloadLength);
                    offset += 4;
                    if (m_headerExtentionPayload != null)
                    {
                        Buffer.BlockCopy(m_headerExtentionPayload, 0, m_innerBuffer, offset, m_headerExtentionPayload.Length);
                    }
                    // Advances past the whole padded extension, so the payload starts on a word
                    // boundary.
                    offset += headerExtensionPayloadLength*4;
                }

                if (m_payload != null)
                {
                    Buffer.BlockCopy(m_payload, 0, m_innerBuffer, offset, m_payload.Length);
                }

                // устанавливаем буфер и его длину как свойства
                if (withLen)
                {
                    // The prefix counts only the RTP bytes, not its own two.
                    ConverterBinaryBE.WriteUInt16(m_innerBuffer, 0, (ushort) (packetLength - 2));
                }

                // Records what the cache now holds, so the next call in the same mode can reuse
                // it.
                m_innerBufferChanged = false;
                m_innerBufferWithLength = withLen;
                m_innerBufferLength = packetLength;

                // The length is passed because a reused buffer can be longer than this packet.
                return new RTPBuffer(m_innerBuffer, m_innerBufferLength);
            }
        }

        /// <summary>
        /// A subclass can override this to supply buffers; the base allocates a new array of
        /// exactly the requested length.
        /// </summary>
        protected virtual byte[] AllocateBuffer(int length)
        {
            return new byte[length];
        }

        /// <summary>
        /// Called when toByteArray outgrows a buffer and from ClearBuffer; the base does nothing.
        /// </summary>
        protected virtual void ReleaseBuffer(byte[] buffer)
        {
        }

        /// <summary>
        /// After this the cache reference is null, so the next render allocates and rebuilds even
        /// if no field changed.
        /// </summary>
        protected void ClearBuffer()
        {
            if (m_innerBuffer != null)
            {
                ReleaseBuffer(m_innerBuffer);
                m_innerBuffer = null;
            }
        }

        public string Dump()
        {
            // Same layout as RTPPacketIn.Dump, read from the stored fields.
            StringBuilder res = new StringBuilder();

            res.AppendLine("Version: " + Version);
            res.AppendLine("HasHeaderExtension: " + HasHeaderExtention);

            res.AppendLine("Marker: " + Marker);
            res.AppendLine("PayloadType: 0x" + PayloadType.ToString("X2"));
            res.AppendLine("SequenceNumber: " + SequenceNumber);
            res.AppendLine("Timestamp: " + Timestamp);
            res.AppendLine("SSRC: " + SSRC);

            if (CSRC != null)
            {
                foreach (uint uint32 in CSRC)
                {
                    res.AppendLine("CSRC: " + uint32);
                }
            }

            res.AppendLine("HeaderExtensionProfile: " + HeaderExtentionProfile);

            if (HeaderExtentionProfile == 11)
            {
                var headers = RtpHeader.RtpHeader.GetHeaders(this);
                if (headers != null)
                {
                    foreach (RtpHeader.RtpHeader header in headers)
                    {
                        res.AppendLine(string.Format("Header: {0}", header));
                    }
                }
            }
            else if (HeaderExtentionPayload != null)
            {
                res.AppendLine("HeaderExtensionPayload: 0x" + ConverterString.ArrayToHex(HeaderExtentionPayload));
            }

            if (Payload != null)
            {
                res.AppendLine("Payload: 0x" + ConverterString.ArrayToHex(Payload));
            }

            return res.ToString();
        }
    }
}
