/*
 * HID device wrapper that splits outgoing data into fragments and reassembles incoming ones.
 * SendData cuts the data into either a single fragment or a run of first, middle and last
 * fragments, then sends them in order. HandleDataReceived, fed by the base DataReceived event,
 * accumulates fragments in two fields shared across calls. It raises FullSequenceReceived when the
 * final fragment arrives.
 */
using GALVETIX.License.UsbKey.Driver.Hid.Messages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UsbHid;
using UsbHid.USB.Classes.Messaging;

namespace GALVETIX.License.UsbKey.Driver.Hid
{
    internal class SpecifiedDevice : UsbHidDevice
    {
        /// <summary>
        /// Equals FirstHidMessage.MaxDataSize, which is 24 fragments of 62 bytes.
        /// </summary>
        internal const int MaxMessageSize = 1488; // byte

        /// <summary>
        /// The reassembly buffer and its data type; both are null between sequences.
        /// </summary>
        private byte[] m_rxData = null;
        private DataType? m_rxDataType = null;

        internal event DataReceivedEventHandler FullSequenceReceived;


        internal SpecifiedDevice(ushort vid, ushort pid, string hidSysPath) : base(vid, pid, hidSysPath)
        {
            // The handler is attached before Connect is called, and Dispose detaches it again
            // before disposing the base.
            base.DataReceived += HandleDataReceived;
            Connect();
        }

        internal bool SendData(byte[] data, DataType datatype)
        {
            int offset = 0;

            var sendMesages = new List<SequentialHidMessage>();
            // Up to 62 bytes fit in one fragment. Longer data, such as 150 bytes, becomes a first
            // fragment (bytes 0–61), a middle fragment (62–123) and a last fragment (124–149).
            // Data over 1488 bytes makes the first fragment's constructor throw, and that
            // exception is not caught here.
            if (data.Length <= SequentialHidMessage.PduSize)
            {
                sendMesages.Add(new SingleHidMessage(datatype, ref offset, data));
            }
            else
            {
                sendMesages.Add(new FirstHidMessage(datatype, ref offset, data));
                while (data.Length - offset > SequentialHidMessage.PduSize)
                {
                    sendMesages.Add(new MiddleHidMessage(datatype, ref offset, data));
                }

                sendMesages.Add(new LastHidMessage(datatype, ref offset, data));
            }

            // Sends the fragments in order and returns false at the first failed one; the earlier
            // fragments have already been sent by then.
            foreach (var msg in sendMesages)
            {
                var result = SendMessage(msg);
                if (result == false)
                    return false;
            }

            return true;
        }

        private void HandleDataReceived(byte[] buf)
        {
            try
            {
                var msg = SequentialHidMessage.Create(buf);

                // A fragment with a different data type drops both itself and the partial
                // sequence, so the next sequence starts from an empty state.
                if (m_rxDataType != null && m_rxDataType != msg.MsgDataType)
                {
                    Trace.TraceError(string.Format("Message sequence is faulted (expected data type is '{0}' received data type is '{1}')", m_rxDataType, msg.MsgDataType));

                    m_rxData = null;
                    m_rxDataType = null;

                    return;
                }

                m_rxDataType = msg.MsgDataType;
                // A first fragment ignores the passed buffer and allocates a new one, while middle
                // and last fragments write into the existing buffer.
                m_rxData = msg.FillData(m_rxData);

                if (msg.IsLast)
                {
                    // The event is raised before the state is cleared, so the handler receives the
                    // finished buffer.
                    FullSequenceReceived?.Invoke(this, new DataRecievedEventArgs(m_rxData, m_rxDataType.Value));

                    m_rxData = null;
                    m_rxDataType = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing or copying is traced, and the partial sequence is
                // discarded. One example is a middle fragment arriving when no buffer exists yet.
                Trace.TraceError(ex.ToString());

                m_rxData = null;
                m_rxDataType = null;
            }
        }

        public override void Dispose()
        {
            base.DataReceived -= HandleDataReceived;
            base.Dispose();
        }

    }

}
