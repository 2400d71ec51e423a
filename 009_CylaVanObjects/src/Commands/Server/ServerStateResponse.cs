/*
 * Returns a StateInfo that writes and reads its own fields.
 */
using System.IO;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Server
{
    public class ServerStateResponse : ResponseBase
    {
        /// <summary>
        /// There is no setter, so this one instance is filled in place by OnDeserialize and by
        /// callers before sending.
        /// </summary>
        private StateInfo m_serverState = new StateInfo();

        public StateInfo ServerState
        {
            get { return m_serverState; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_serverState.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_serverState.Deserialize(reader);
        }
    }
}
