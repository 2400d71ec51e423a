/*
 * Sets one server parameter. The payload is the parameter type as one byte, followed by the new
 * value as a length-prefixed string.
 */
using System.IO;
using CylaVan.Objects.ServerConfig;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class SetServerParamRequest : RequestBase
    {
        public SetServerParamRequest()
        {
        }

        /// <summary>
        /// A null value becomes an empty string, because BinaryWriter.Write throws on a null
        /// string.
        /// </summary>
        public SetServerParamRequest(ServerParamTypes paramType, string paramValue)
        {
            ParamType = paramType;
            ParamValue = paramValue ?? string.Empty;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SetServerParam; }
        }

        /// <summary>
        /// Its numeric value must fit in one byte, since Serialize casts it to byte.
        /// </summary>
        public ServerParamTypes ParamType { get; private set; }

        public string ParamValue { get; private set; } = string.Empty;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)ParamType);
            writer.Write(ParamValue);
        }

        /// <summary>
        /// Reads the type and then the value, the same order Serialize writes them.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            ParamType = (ServerParamTypes)reader.ReadByte();
            ParamValue = reader.ReadString();
        }
    }
}
