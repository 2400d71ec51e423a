/*
 * Reads and edits a received RTP packet in place over its byte array, decoding header fields at
 * their fixed big-endian offsets through ConverterBinaryBE. m_dataLength, not the array length,
 * bounds every read. csrcCount clamps the CSRC count to what fits, and payloadOffset and
 * paddingLength build on it. Payload, PayloadLength and the header extension accessors take their
 * ranges from these helpers. Setters write straight into the bytes, and the CSRC setter shifts
 * them or moves them to a larger array. Render returns the bytes as they stand, and
 * RenderWithLength prepends a two-byte length.
 */
using System;
using System.Text;
using BelneLin.Common;
using BelneLin.Network.Audio.RtpHeader;

namespace BelneLin.Network.Audio
{
    // ReSharper disable once CheckNamespace
    public class RTPPacketIn : IRTPPacket
    {
        /// <summary>
        /// Packet bytes; the array can be longer than the packet, and the CSRC setter may replace
        /// it with a larger one.
        /// </summary>
        private byte[] m_data;
        /// <summary>
        /// Number of valid bytes in m_data; it grows or shrinks when the CSRC list changes size.
        /// </summary>
        private int m_dataLength;
        /// <summary>
        /// Payload copy built on the first read of Payload and returned as is after that.
        /// </summary>
        private byte[] m_payload;

        /// <summary>
        /// The array is kept without copying, so setters write into the caller's array until the
        /// CSRC setter has to reallocate.
        /// </summary>
        public RTPPacketIn(byte[] data)
        {
            m_data = data;
            m_dataLength = data.Length;
        }

        public RTPPacketIn(RTPBuffer data)
        {
            m_data = data.Buffer;
            m_dataLength = data.Length;
        }

        public byte Version
        {
            // The top two bits of byte 0 hold the RTP version.
            get { return (byte) (m_data[0] >> 6); }
        }

        public bool HasHeaderExtention
        {
            // Bit 0x10 of byte 0 is the X flag: a header extension follows the CSRC list.
            get { return (m_data[0] & 0x10) != 0; }
        }

        public bool Marker
        {
            get { return (m_data[1] & 0x80) != 0; }
            set
            {
                if (value)
                {
                    m_data[1] |= 0x80;
                }
                else
                {
                    m_data[1] &= 0x7f;
                }
            }
        }

        public byte PayloadType
        {
            get { return (byte) (m_data[1] & 0x7f); }
            // Keeps the marker bit and replaces the low seven bits, so a value above 127 loses its
            // top bit.
            set { m_data[1] = (byte) ((m_data[1] & 0x80) | (value & 0x7f)); }
        }

        public ushort SequenceNumber
        {
            // Sequence number, timestamp and SSRC sit at byte offsets 2, 4 and 8 of the fixed
            // 12-byte header, big-endian.
            get { return ConverterBinaryBE.ReadUInt16(m_data, 2); }
            set { ConverterBinaryBE.WriteUInt16(m_data, 2, value); }
        }

        public uint Timestamp
        {
            get { return ConverterBinaryBE.ReadUInt32(m_data, 4); }
            set { ConverterBinaryBE.WriteUInt32(m_data, 4, value); }
        }

        public uint SSRC
        {
            get { return ConverterBinaryBE.ReadUInt32(m_data, 8); }
            set { ConverterBinaryBE.WriteUInt32(m_data, 8, value); }
        }

        public uint[] CSRC
        {
            get
            {
                int count = csrcCount(); // CC - CSRC count
                if (count == 0)
                {
                    // A packet with no CSRCs gives null, not an empty array.
                    return null;
                }
                uint[] pattern = new uint[count];
                int offset = 12;
                for (int i = 0; i < count; i++)
                {
                    pattern[i] = ConverterBinaryBE.ReadUInt32(m_data, offset + (i*4));
                }
                return pattern;
            }
            set
            {
                int oldCount = csrcCount();
                int newCount = value == null ? 0 : value.Length;

                // Everything after the old CSRC entries is moved to follow the new list, and the
                // CSRC words themselves are written afterwards.
                if (oldCount < newCount)
                {
                    // расширение
                    int expSize = (newCount - oldCount)*4;
                    // Example with CC 1, 40 valid bytes and a new list of 3: expSize is 8 and the
                    // new array holds 48 bytes. Bytes 16..39 land at 24..47, and 16..23 stay zero
                    // until the loop below writes the new entries.
                    if (m_data.Length < m_dataLength + expSize)
                    {
                        // нужно увеличить буфер, перемещаем все сразу
                        byte[] dstData = new byte[m_dataLength + expSize];
                        Buffer.BlockCopy(m_data, 0, dstData, 0, 12);
                        Buffer.BlockCopy(m_data, 12 + (oldCount*4), dstData, 12 + (newCount*4),
                            m_dataLength - 12 - (oldCount*4));
                        m_data = dstData;
                    }
                    else
                    {
                        // в текущем буфер места хватает, достаточно перемещать по байтно
                        for (int i = m_dataLength - 1; i >= 12 + (oldCount*4); i--)
                        {
                            // The copy runs from the end backwards because source and target
                            // overlap, and a forward copy would overwrite bytes before they move.
                            m_data[i + expSize] = m_data[i];
                        }
                    }
                    m_dataLength += expSize;
                }
                else if (oldCount > newCount)
                {
                    // сжатие
                    int expSize = (oldCount - newCount)*4;
                    // Shrinking copies forward, since each target lies below its source.
                    for (int i = 12 + (oldCount*4); i < m_dataLength; i++)
                    {
                        m_data[i - expSize] = m_data[i];
                    }
                    m_dataLength -= expSize;
                }

                // перезаписываем паттерн
                if (newCount > 0)
                {
                    // The CC field is the low four bits of byte 0; the rewrite below keeps the
                    // version, padding and extension bits above it.
                    int offset = 12;
                    for (int i = 0; i < newCount; i++)
                    {
                        ConverterBinaryBE.WriteUInt32(m_data, offset + (i*4), value[i]);
                    }
                }

                // перезаписываем флаг количества паттернов
                m_data[0] = (byte) ((m_data[0] & 0xf0) | (newCount & 0x0f));
            }
        }

        public ushort HeaderExtentionProfile
        {
            get
            {
                if (!HasHeaderExtention)
                {
                    return 0;
                }
                int offset = 12 + csrcCount()*4;
                // The extension needs its 4-byte header (profile and word count) inside the valid
                // bytes; a truncated packet reports profile 0.
                if (offset + 4 > m_dataLength)
                {
                    return 0;
                }
                return ConverterBinaryBE.ReadUInt16(m_data, offset);
            }
        }

        public byte[] HeaderExtentionPayload
        {
            get
            {
                if (!HasHeaderExtention)
                {
                    return null;
                }
                int offset = 12 + csrcCount()*4;
                if (offset + 4 > m_dataLength)
                {
                    return null;
                }
                // The length field counts 32-bit words, so 3 means 12 bytes. A count running past
                // the valid bytes yields null, and a count of 0 yields an empty array.
                int headerExtensionPayloadLength = ConverterBinaryBE.ReadUInt16(m_data, offset + 2)*4;
                if (offset + 4 + headerExtensionPayloadLength > m_dataLength)
                {
                    return null;
                }
                byte[] res = new byte[headerExtensionPayloadLength];
                if (headerExtensionPayloadLength > 0)
                {
                    Buffer.BlockCopy(m_data, offset + 4, res, 0, headerExtensionPayloadLength);
                }
                return res;
            }
        }

        public byte[] Payload
        {
            get
            {
                if (m_payload == null)
                {
                    // The payload runs from after the header, CSRCs and extension up to the
                    // padding. Example with 172 valid bytes, no CSRC or extension, the padding bit
                    // set and a last byte of 4: offset 12, payload 156 bytes.
                    int offset = payloadOffset();
                    int numPaddingsOld = paddingLength();
                    int payloadLength = m_dataLength - numPaddingsOld - offset;
                    if (payloadLength > 0)
                    {
                        m_payload = new byte[payloadLength];
                        Buffer.BlockCopy(m_data, offset, m_payload, 0, payloadLength);
                    }
                    else
                    {
                        // A packet too short for its declared header and padding gets an empty
                        // payload.
                        m_payload = new byte[0];
                    }
                }
                return m_payload;
            }
        }

        public int PayloadLength
        {
            get
            {
                // Uses the cached copy when there is one; otherwise it computes the same length as
                // Payload without allocating.
                if (m_payload != null)
                {
                    return m_payload.Length;
                }

                int offset = payloadOffset();
                int numPaddingsOld = paddingLength();
                int payloadLength = m_dataLength - numPaddingsOld - offset;
                if (payloadLength < 0)
                {
                    payloadLength = 0;
                }
                return payloadLength;
            }
        }

        private int csrcCount()
        {
            // Clamps CC to the whole 4-byte words after the fixed header. CC 5 with 20 valid bytes
            // allows 2. With 8 valid bytes, (8-12)/4 is -1, which is clamped to 0.
            int count = m_data[0] & 0xf;
            int available = (m_dataLength - 12)/4;
            if (count > available)
            {
                count = available < 0 ? 0 : available;
            }
            return count;
        }

        private int payloadOffset()
        {
            int offset = 12 + csrcCount()*4;
            if (HasHeaderExtention)
            {
                if (offset + 4 > m_dataLength)
                {
                    // Returning m_dataLength makes the computed payload length zero or negative,
                    // so Payload and PayloadLength report nothing.
                    return m_dataLength;
                }
                // Skips the 4-byte extension header plus four bytes per word in its length field.
                offset += ConverterBinaryBE.ReadUInt16(m_data, offset + 2)*4 + 4;
            }
            return offset;
        }

        private int paddingLength()
        {
            if (m_dataLength <= 0 || (m_data[0] & 0x20) == 0)
            {
                return 0;
            }
            // With the P flag (0x20) set, the last byte gives the number of padding bytes that end
            // the packet, itself included.
            return m_data[m_dataLength - 1];
        }

        public RTPBuffer Render()
        {
            // The valid length goes with the array, since the array can be longer than the packet.
            return new RTPBuffer(m_data, m_dataLength);
        }

        public RTPBuffer RenderWithLength()
        {
            var packet = new byte[m_dataLength + 2];
            // The prefix is the packet length as a big-endian ushort, followed by a copy of the
            // packet bytes.
            ConverterBinaryBE.WriteUInt16(packet, 0, (ushort) m_dataLength);
            Buffer.BlockCopy(m_data, 0, packet, 2, m_dataLength);

            return new RTPBuffer(packet, packet.Length);
        }

        public string Dump()
        {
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

            // Profile 11 is expanded through RtpHeader.GetHeaders into one line per header; any
            // other profile prints its extension payload as hex.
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
