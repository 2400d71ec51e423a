/*
 * RTP output packet whose byte buffers come from, and go back to, one static ArrayPool shared by
 * all instances. Dispose suppresses finalization and calls the base ClearBuffer; the finalizer
 * calls ClearBuffer if Dispose was never called.
 */
using BelneLin.Common;
using System;

namespace BelneLin.Network.Audio
{
    public class RTPPacketPooled : RTPPacketOut, IDisposable
    {
        private static ArrayPool<byte> m_pool = new ArrayPool<byte>(1024, 2048);

        public RTPPacketPooled() { }
        public RTPPacketPooled(byte payloadType, byte[] payload) : base(payloadType, payload)
        {
        }

        public RTPPacketPooled(IRTPPacket source) : base(source)
        {
        }

        ~RTPPacketPooled()
        {
            ClearBuffer();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            ClearBuffer();
        }

        /// <summary>
        /// The requested length is not passed on; every buffer is whatever the shared pool hands
        /// out.
        /// </summary>
        protected override byte[] AllocateBuffer(int length)
        {
            return m_pool.Alloc();
        }

        protected override void ReleaseBuffer(byte[] buffer)
        {
            m_pool.Release(buffer);
        }
    }
}
