/*
 * Asks for one server parameter. The parameter type is sent as one byte, followed by a query
 * string that may be empty.
 */
using System.IO;
using CylaVan.Objects.ServerConfig;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class GetServerParamRequest : RequestBase
    {
        public GetServerParamRequest()
        {
        }

        /// <summary>
        /// A null query becomes an empty string, because BinaryWriter.Write throws on a null
        /// string.
        /// </summary>
        public GetServerParamRequest(ServerParamTypes paramType, string paramQuery = null)
        {
            ParamType = paramType;
            ParamQuery = paramQuery ?? string.Empty;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.GetServerParam; }
        }

        /// <summary>
        /// Set only through the constructor or Deserialize. Its numeric value must fit in one byte
        /// for the round trip.
        /// </summary>
        public ServerParamTypes ParamType { get; private set; }

        public string ParamQuery { get; private set; } = string.Empty;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)ParamType);
            writer.Write(ParamQuery);
        }

        public override void Deserialize(BinaryReader reader)
        {
            ParamType = (ServerParamTypes)reader.ReadByte();
            ParamQuery = reader.ReadString();
        }
    }
}
