/*
 * Asks the server to test a candidate value for one parameter, using the same
 * type-byte-then-string layout as setting it.
 */
using System.IO;
using CylaVan.Objects.ServerConfig;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class TestServerParamRequest : RequestBase
    {
        public TestServerParamRequest()
        {
        }

        /// <summary>
        /// Unlike the setting request, this stores a null value as given, and Serialize handles the
        /// null instead.
        /// </summary>
        public TestServerParamRequest(ServerParamTypes paramType, string paramValue)
        {
            ParamType = paramType;
            ParamValue = paramValue;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.TestServerParam; }
        }

        public ServerParamTypes ParamType { get; private set; }

        public string ParamValue { get; private set; } = string.Empty;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)ParamType);
            // A null value is written as an empty string, so null and empty produce the same
            // bytes.
            writer.Write(ParamValue ?? string.Empty);
        }

        public override void Deserialize(BinaryReader reader)
        {
            ParamType = (ServerParamTypes)reader.ReadByte();
            ParamValue = reader.ReadString();
        }
    }
}
