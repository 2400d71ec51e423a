/*
 * Event payload for a fully reassembled HID transfer: the received bytes, together with the data
 * type taken from the headers of its fragments.
 */
using System;

namespace GALVETIX.License.UsbKey.Driver.Hid
{
    public class DataRecievedEventArgs : EventArgs
    {
        public byte[] Data { get; }

        public DataType HidDataType { get; }

        public DataRecievedEventArgs(byte[] data, DataType type)
        {
            Data = data;
            HidDataType = type;
        }
    }
}
