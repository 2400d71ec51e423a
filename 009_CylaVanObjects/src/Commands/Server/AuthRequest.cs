/*
 * Carries an authentication method and its data string. Serialize writes the method as one byte
 * and then the data as a length-prefixed string, and Deserialize reads them back in that same
 * order.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class AuthRequest : RequestBase
    {
        /// <summary>
        /// Its numeric value must fit in 0 to 255, because Serialize casts it to a single byte.
        /// </summary>
        private AuthMethods m_authMethod;
        private string m_authData = string.Empty;

        public override CommandEnum Command
        {
            get { return CommandEnum.Auth; }
        }

        public AuthMethods AuthMethod
        {
            get { return m_authMethod; }
            set { m_authMethod = value; }
        }

        public string AuthData
        {
            get { return m_authData; }
            set { m_authData = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)m_authMethod);
            writer.Write(m_authData);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_authMethod = (AuthMethods)reader.ReadByte();
            m_authData = reader.ReadString();
        }
    }
}
