/*
 * Returns a ServerStatus, whose fields are written and read by ServerStatus itself from the
 * response base's OnSerialize and OnDeserialize hooks.
 */
using System.IO;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Server
{
    public class GetServerStatusResponse : ResponseBase
    {
        /// <summary>
        /// Created up front so that OnDeserialize can fill it in place. A null assigned through the
        /// setter would make both hooks throw.
        /// </summary>
        private ServerStatus m_serverStatus = new ServerStatus();

        public ServerStatus ServerStatus
        {
            get { return m_serverStatus; }
            set { m_serverStatus = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_serverStatus.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_serverStatus.Deserialize(reader);
        }
    }
}
