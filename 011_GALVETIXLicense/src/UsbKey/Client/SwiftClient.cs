using System;
using System.Threading;
using GALVETIX.License.UsbKey.Client.Messages;
using GALVETIX.License.UsbKey.Driver.Hid;
using GALVETIX.License.UsbKey.Exceptions;
using GALVETIX.License.UsbKey.Info;

namespace GALVETIX.License.UsbKey.Client
{
    /// <summary>
    /// A session with a key over HID: one request at a time, each answered by one reply. Frame:
    /// opcode (1), 0 (1), data length (u16), data, CRC-16 of all before it (u16).
    /// </summary>
    internal sealed class SwiftClient : IDisposable
    {
        private const int c_headerSize = 4, c_crcSize = 2, c_addressSize = 4;
        private static readonly TimeSpan s_requestTimeout = TimeSpan.FromSeconds(3);

        private SpecifiedDevice m_device;
        private readonly object m_sync = new object();
        private readonly AutoResetEvent m_received = new AutoResetEvent(false);
        private byte[] m_reply;

        public SwiftClient(SpecifiedDevice device)
        {
            m_device = device;
            m_device.FullSequenceReceived += onReceived;
        }

        public bool IsOpen => m_device != null;

        public SwiftDeviceInfo GetDeviceInfo()
        {
            return new SwiftDeviceInfo(Request(new SwiftDeviceOperationRequest(SwiftOpcodes.ReadOrWriteDeviceInfo, null)).Data);
        }

        /// <summary>
        /// The largest power-of-two block of user data that fits one message beside the frame and
        /// a block address.
        /// </summary>
        public uint CalculateMessagePayloadSize()
        {
            uint size = 64;
            while (size * 2 <= SpecifiedDevice.MaxMessageSize - c_headerSize - c_crcSize - c_addressSize)
                size *= 2;
            return size;
        }

        public SwiftDeviceOperationReply Request(SwiftDeviceOperationRequest request)
        {
            var device = m_device;
            if (device == null)
                throw new SwiftDeviceConnectorNotOpenedException("The key is not open.", this);
            var frame = new byte[c_headerSize + request.Data.Length + c_crcSize];
            frame[0] = (byte)request.Opcode;
            frame[2] = (byte)request.Data.Length;
            frame[3] = (byte)(request.Data.Length >> 8);
            Array.Copy(request.Data, 0, frame, c_headerSize, request.Data.Length);
            int crc = SwiftFormatter.calc_crc16(frame, 0, frame.Length - c_crcSize);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            lock (m_sync)
            {
                m_reply = null;
                m_received.Reset();
                if (!device.SendData(frame, DataType.RalrenexData))
                    throw new SwiftDeviceOperationRejectedException("The key did not take the request.", request, this);
                if (!m_received.WaitOne(s_requestTimeout))
                    throw new SwiftDeviceRequestTimeOutException("The key did not answer in time.", request, this);
                return readReply(request, m_reply);
            }
        }

        private SwiftDeviceOperationReply readReply(SwiftDeviceOperationRequest request, byte[] reply)
        {
            int length = reply != null && reply.Length >= c_headerSize ? SwiftFormatter.ReadLeUInt16(reply, 2) : -1;
            if (length < 0 || reply.Length < c_headerSize + length + c_crcSize ||
                SwiftFormatter.ReadLeUInt16(reply, c_headerSize + length) != SwiftFormatter.calc_crc16(reply, 0, c_headerSize + length))
                throw new SwiftDeviceErrorReplyException("The reply frame is damaged.", request, null, this);
            var data = new byte[length];
            Array.Copy(reply, c_headerSize, data, 0, length);
            if ((SwiftOpcodes)reply[0] != request.Opcode)
                throw new SwiftDeviceErrorReplyException("The key refused the request.", request, new SwiftDeviceOperationReply((SwiftOpcodes)reply[0], data), this);
            return request.CreateReply(data);
        }

        private void onReceived(object sender, DataRecievedEventArgs args)
        {
            m_reply = args.Data;
            m_received.Set();
        }

        public void Dispose()
        {
            var device = Interlocked.Exchange(ref m_device, null);
            if (device == null)
                return;
            device.FullSequenceReceived -= onReceived;
            device.Dispose();
        }
    }
}
