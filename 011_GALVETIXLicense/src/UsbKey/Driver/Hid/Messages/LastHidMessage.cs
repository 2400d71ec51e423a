/*
 * Builds and parses the closing fragment of a multi-fragment transfer. Header byte 2 holds the
 * fragment's index, so the receiver places its payload at index × 62.
 */
using System;

namespace GALVETIX.License.UsbKey.Driver.Hid.Messages
{
    class LastHidMessage : SequentialHidMessage
    {
        public LastHidMessage(byte[] dataBytes) : base(FragmentType.Last, dataBytes)
        {
            // Index 2 maps to offset 124.
            Offset = (int)dataBytes[LengthOffset] * PduSize;
        }

        public LastHidMessage(DataType msgDataType, ref int offset, byte[] dataBytes)
            : base(FragmentType.Last, msgDataType)
        {
            Offset = offset;
            int dataLen = dataBytes.Length - offset;

            // The remaining bytes must fit in one PDU, so the caller must already have consumed
            // the earlier data with first and middle fragments.
            if (dataLen > PduSize)
            {
                throw new ArgumentOutOfRangeException("offset",
                    string.Format("Data offset {0} for data length {1}B exceed PDU size in FragmentType.Last",
                        offset, dataBytes.Length));
            }

            Payload = new byte[dataLen];
            Array.Copy(dataBytes, offset, Payload, 0, dataLen);

            offset += dataLen;
        }

        public int Offset { get; }


        public override byte[] Render()
        {
            byte[] retArr = new byte[sizeof(byte) * (PduSize + 3)];

            retArr[0] = 0x00;
            retArr[TypeOffset] = (byte)((byte)MsgFragmetType | (byte)MsgDataType);
            // When SendData produces the offset it is a multiple of 62, so the division gives the
            // exact index; for example, 124 / 62 = 2.
            retArr[LengthOffset] = (byte)((int)Offset / 62);

            Array.Copy(Payload, 0, retArr, 0 + 3, Payload.Length);

            return retArr;
        }

        public override byte[] FillData(byte[] dataBytes)
        {
            // Copies only the missing tail: for a 150-byte buffer at offset 124, that is 26 of the
            // 62 received payload bytes.
            Array.Copy(Payload, 0, dataBytes, Offset, dataBytes.Length - Offset);

            return dataBytes;
        }
    }
}
