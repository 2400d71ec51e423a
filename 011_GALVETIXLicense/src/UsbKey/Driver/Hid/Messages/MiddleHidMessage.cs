/*
 * Builds and parses a fragment between the first and the last, carrying one PDU and its index in
 * header byte 2.
 */
using System;

namespace GALVETIX.License.UsbKey.Driver.Hid.Messages
{
    internal class MiddleHidMessage : SequentialHidMessage
    {
        public MiddleHidMessage(byte[] dataBytes) : base(FragmentType.Midle, dataBytes)
        {
            Offset = (int)dataBytes[LengthOffset] * PduSize;
        }

        public MiddleHidMessage(DataType msgDataType, ref int offset, byte[] dataBytes)
            : base(FragmentType.Midle, msgDataType)
        {
            Offset = offset;
            int dataLen = dataBytes.Length - offset;

            // Caps the payload at one PDU. SendData creates middle fragments only while more than
            // 62 bytes remain, so there every middle fragment carries exactly 62 bytes.
            if (dataLen > PduSize)
            {
                dataLen = PduSize;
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
            retArr[TypeOffset] = (byte)((int)MsgFragmetType | (int)MsgDataType);
            retArr[LengthOffset] = (byte)((int)Offset / PduSize);

            Array.Copy(Payload, 0, retArr, 0 + 3, Payload.Length);

            return retArr;
        }

        public override byte[] FillData(byte[] dataBytes)
        {
            // Writes all 62 payload bytes at index × 62 into the buffer that a first fragment
            // allocated. A null buffer makes Array.Copy throw.
            Array.Copy(Payload, 0, dataBytes, Offset, PduSize);
            return dataBytes;
        }
    }
}
