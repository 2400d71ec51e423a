/*
 * Common base for the fragment kinds of a 65-byte HID report. The report is a zero byte, then a
 * header byte with the fragment type in the top two bits and the data type in the next two, then a
 * length or index byte, then up to 62 payload bytes. Create picks the subclass from a received
 * report. Each subclass renders itself for sending and merges its payload into the reassembly
 * buffer through FillData.
 */
using System;
using UsbHid.USB.Classes.Messaging;

namespace GALVETIX.License.UsbKey.Driver.Hid.Messages
{
    internal abstract class SequentialHidMessage : IMesage
    {
        protected const int TypeOffset = 1;
        protected const int LengthOffset = 2;
        protected const int HeaderLen = 3;
        internal const int PduSize = 62;

        protected SequentialHidMessage(FragmentType msgFragmetType, byte[] dataBytes)
        {
            MsgFragmetType = msgFragmetType;
            // The bits are kept in place rather than shifted, so DataType values must equal those
            // bit patterns; Render ORs them back unchanged.
            MsgDataType = (DataType)((dataBytes[TypeOffset] & 0x30));

            Payload = new byte[PduSize];

            // Always copies a full PDU, so a received buffer must be at least 65 bytes long.
            Array.Copy(dataBytes, HeaderLen, Payload, 0, PduSize);
        }

        protected SequentialHidMessage(FragmentType msgFragmetType, DataType msgDataType)
        {
            MsgFragmetType = msgFragmetType;
            MsgDataType = msgDataType;
        }

        public bool IsLast => MsgFragmetType == FragmentType.Single || MsgFragmetType == FragmentType.Last;

        public FragmentType MsgFragmetType { get; }

        public DataType MsgDataType { get; }

        public byte[] Payload { get; protected set; }

        /// <summary>
        /// The report is rendered afresh on each read.
        /// </summary>
        public byte[] MessageData => Render();

        public abstract byte[] Render();

        public abstract byte[] FillData(byte[] dataBytes);

        public static SequentialHidMessage Create(byte[] dataBytes)
        {
            // The top two bits of the type byte select the fragment kind.
            var msgType = (FragmentType)((dataBytes[TypeOffset] & 0xC0));

            switch (msgType)
            {
                case FragmentType.Single:
                    return new SingleHidMessage(dataBytes);
                case FragmentType.First:
                    return new FirstHidMessage(dataBytes);
                case FragmentType.Midle:
                    return new MiddleHidMessage(dataBytes);
                case FragmentType.Last:
                    return new LastHidMessage(dataBytes);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
