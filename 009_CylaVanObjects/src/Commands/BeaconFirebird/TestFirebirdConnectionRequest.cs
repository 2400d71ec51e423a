/*
 * Request for TestFirebirdConnection whose whole payload is one FirebirdConnectionParams block.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public class TestFirebirdConnectionRequest : RequestBase 
    {
        /// <summary>
        /// Unlike ImportRequest, there is no default instance here. The field stays null until a
        /// constructor or the setter supplies one, and Serialize needs it set.
        /// </summary>
        FirebirdConnectionParams m_params;

        public override CommandEnum Command => CommandEnum.TestFirebirdConnection;

        public TestFirebirdConnectionRequest()
        {
        }

        public TestFirebirdConnectionRequest(FirebirdConnectionParams connectionParams)
        {
            m_params = connectionParams;
        }

        public FirebirdConnectionParams ConnectionParams
        {
            get { return m_params; }
            set { m_params = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            m_params.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // A new parameters object is created before reading, so deserializing doesn't depend
            // on one being assigned beforehand.
            m_params = new FirebirdConnectionParams();
            m_params.Deserialize(reader);
        }
    }
}
