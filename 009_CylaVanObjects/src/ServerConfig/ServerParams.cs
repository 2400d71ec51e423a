using System.IO;
using BelneLin.Logic.Utils;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// The server's settings as sent to clients (GetServerConfig and their change notice); the
    /// other settings are read by their kind (ServerParamTypes) through their own requests.
    /// </summary>
    public class ServerParams
    {
        /// <summary>Units speeds and distances are shown in.</summary>
        public UnitTypes UnitType { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((int)UnitType);
        }

        public void Deserialize(BinaryReader reader)
        {
            UnitType = (UnitTypes)reader.ReadInt32();
        }
    }
}
