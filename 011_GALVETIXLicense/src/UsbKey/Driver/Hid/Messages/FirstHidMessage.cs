/*
 * Builds the first fragment of outgoing data and parses a received first fragment. Unlike the
 * other fragments, its header carries the total transfer length in 12 bits instead of a fragment
 * index. Its FillData allocates the reassembly buffer that the later fragments write into.
 */
using System;

namespace GALVETIX.License.UsbKey.Driver.Hid.Messages
{
    internal class FirstHidMessage : SequentialHidMessage
    {
        private const int c_maxFragmentCnt = 24;
        /// <summary>
        /// 24 fragments of 62 bytes each, so 1488 bytes is the largest transfer this fragment can
        /// announce.
        /// </summary>
        internal const int MaxDataSize = c_maxFragmentCnt * PduSize;

        public FirstHidMessage(byte[] dataBytes) : base(FragmentType.First, dataBytes)
        {
            // The length is split across the header: the low nibble of byte 1 holds bits 8–11 and
            // byte 2 holds bits 0–7. For example, bytes 0x03 and 0xE8 give 1000.
            FullDataLength = ((dataBytes[1] & 0x0F) << 8) | dataBytes[2];
        }

        public FirstHidMessage(DataType msgDataType, ref int offset, byte[] dataBytes)
            : base(FragmentType.First, msgDataType)
        {
            FullDataLength = dataBytes.Length;
            if (FullDataLength > MaxDataSize)
            {
                throw new ArgumentOutOfRangeException("dataBytes", string.Format("Array length exceed maximum x{0}B frames count.", PduSize));
            }

            // Takes at most one PDU starting at offset and advances the caller's offset, so the
            // next fragment continues where this one ended.
            int dataToSendCount = dataBytes.Length - offset;
            const int maxSendingCount = PduSize;

            if (dataToSendCount > maxSendingCount)
            {
                dataToSendCount = maxSendingCount;
            }

            Payload = new byte[dataToSendCount];
            Array.Copy(dataBytes, offset, Payload, 0, dataToSendCount);
            offset += dataToSendCount;
        }

        public int FullDataLength { get; }

        public override byte[] Render()
        {
            var dataToSend = new byte[sizeof(byte) * (62 + 3)];

            dataToSend[0] = 0x00;
            // The fragment-type bits and data-type bits share byte 1 with the top four bits of the
            // length.
            dataToSend[1] = (byte)((byte)MsgFragmetType | (byte)MsgDataType | ((FullDataLength >> 8) & 0x0F));
            dataToSend[2] = (byte)(FullDataLength & 0xFF);

            Array.Copy(Payload, 0, dataToSend, 0 + 3, (Payload.Length));

            return dataToSend;
        }

        public override byte[] FillData(byte[] dataBytes)
        {
            // Starts a new buffer of the announced length and ignores the passed one. It needs a
            // FullDataLength of at least 62, which SendData meets because it uses a first fragment
            // only for data longer than one PDU.
            var retArr = new byte[FullDataLength];
            Array.Copy(Payload, retArr, Payload.Length);

            return retArr;
        }
    }
}
