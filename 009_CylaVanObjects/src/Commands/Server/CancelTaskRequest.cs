/*
 * Names one task to cancel by its Guid. The payload is just the 16 bytes from ToByteArray, and
 * Deserialize reads exactly 16 bytes to rebuild the same Guid.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class CancelTaskRequest : RequestBase
    {
        private Guid m_taskId = Guid.Empty;

        public override CommandEnum Command
        {
            get { return CommandEnum.CancelTask; }
        }

        public Guid TaskId
        {
            get { return m_taskId; }
            set { m_taskId = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_taskId.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_taskId = new Guid(reader.ReadBytes(16));
        }
    }
}
