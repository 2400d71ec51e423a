using System;

namespace GALVETIX.License.UsbKey.Driver.Hid.Messages
{
    /// <summary>
    /// A message of at most 62 bytes sent in one frame: byte 2 holds its length.
    /// </summary>
    internal class SingleHidMessage : SequentialHidMessage
    {
        public SingleHidMessage(byte[] dataBytes) : base(FragmentType.Single, dataBytes)
        {
            Length = Math.Min((int)dataBytes[LengthOffset], PduSize);
        }

        public SingleHidMessage(DataType msgDataType, ref int offset, byte[] dataBytes)
            : base(FragmentType.Single, msgDataType)
        {
            Length = dataBytes.Length - offset;
            if (Length > PduSize)
                throw new ArgumentOutOfRangeException("dataBytes", "A single frame holds at most " + PduSize + " bytes.");
            Payload = new byte[Length];
            Array.Copy(dataBytes, offset, Payload, 0, Length);
            offset += Length;
        }

        public int Length { get; }

        public override byte[] Render()
        {
            var retArr = new byte[PduSize + HeaderLen];
            retArr[TypeOffset] = (byte)((int)MsgFragmetType | (int)MsgDataType);
            retArr[LengthOffset] = (byte)Length;
            Array.Copy(Payload, 0, retArr, HeaderLen, Length);
            return retArr;
        }

        /// <summary>A single frame is the whole message: any partial data passed in is discarded.</summary>
        public override byte[] FillData(byte[] dataBytes)
        {
            var retArr = new byte[Length];
            Array.Copy(Payload, retArr, Length);
            return retArr;
        }
    }
}
