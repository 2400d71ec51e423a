using System.IO;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// The server's settings as sent to clients (GetServerConfig and their change notice); the
    /// settings are read by their kind (ServerParamTypes) through their own requests.
    /// </summary>
    public class ServerParams
    {
        public void Serialize(BinaryWriter writer)
        {
        }

        public void Deserialize(BinaryReader reader)
        {
        }
    }
}
