/*
 * Announces that a server parameter changed, carrying only the parameter type as a single byte.
 */
using System.IO;
using CylaVan.Objects.ServerConfig;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class ServerParamChangedEvent : EventBase
    {
        public ServerParamChangedEvent(ServerParamTypes paramType)
        {
            ParamType = paramType;
        }

        /// <summary>
        /// The reading constructor passes the reader to EventBase.
        /// </summary>
        public ServerParamChangedEvent(BinaryReader reader) : base(reader)
        {
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ServerParamChanged; }
        }

        public ServerParamTypes ParamType { get; private set; }

        /// <summary>
        /// Writes the one byte that Deserialize reads back. The enum value therefore has to lie
        /// within 0 to 255.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)ParamType);
        }

        public override void Deserialize(BinaryReader reader)
        {
            ParamType = (ServerParamTypes)reader.ReadByte();
        }
    }
}
