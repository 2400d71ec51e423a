/*
 * Asks for one action, named by a Guid, to be run on a server task that travels with the request.
 * Serialize writes the base class's fields first, then the task through ServerTaskFactory, then
 * the 16-byte action id. Deserialize must read them in exactly that order, rebuilding the task
 * through ServerTaskFactory with ObjectDeserializer.Instance.
 */
using System;
using System.IO;
using CylaVan.Objects.Serialization;
using CylaVan.Objects.ServerTask;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class ExceuteTaskActionRequest : RequestWithIdBase
    {
        private ServerTaskInfo m_task;
        private Guid m_actionId = Guid.Empty;

        /// <summary>
        /// Parameterless form used before Deserialize fills the fields from a reader.
        /// </summary>
        public ExceuteTaskActionRequest()
        {
        }

        public ExceuteTaskActionRequest(int requestId, ServerTaskInfo task, Guid actionId) : base(requestId)
        {
            m_task = task;
            m_actionId = actionId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ExecuteTaskAction; }
        }

        public ServerTaskInfo Task
        {
            get { return m_task; }
            set { m_task = value; }
        }

        public Guid ActionId
        {
            get { return m_actionId; }
            set { m_actionId = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Base fields go first so that base.Deserialize, called first in Deserialize, finds
            // them at the start of the stream.
            base.Serialize(writer);
            ServerTaskFactory.Serialize(writer, m_task);
            writer.Write(m_actionId.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_task = ServerTaskFactory.Deserialize(ObjectDeserializer.Instance, reader);
            m_actionId = new Guid(reader.ReadBytes(16));
        }
    }
}
