/*
 * Returns a ServerDescription. OnSerialize delegates to its Serialize, and OnDeserialize builds a
 * fresh one from the reader.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class ServerConfigResponse : ResponseBase
    {
        /// <summary>
        /// Must be set before serializing, since OnSerialize calls Serialize on it directly.
        /// </summary>
        private ServerDescription m_serverConfig;

        public ServerDescription ServerConfig
        {
            get { return m_serverConfig; }
            set { m_serverConfig = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_serverConfig.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_serverConfig = new ServerDescription(reader);
        }
    }
}
