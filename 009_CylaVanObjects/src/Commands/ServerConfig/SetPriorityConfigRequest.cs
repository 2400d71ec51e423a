/*
 * Sends a PriorityConfig to the server. The config itself writes and reads its fields.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class SetPriorityConfigRequest : RequestBase
    {
        public SetPriorityConfigRequest()
        {
        }

        /// <summary>
        /// Copies the given config into the owned instance through Update instead of keeping the
        /// caller's object.
        /// </summary>
        public SetPriorityConfigRequest(PriorityConfig config)
        {
            Config.Update(config);
        }

        /// <summary>
        /// Get-only, so it stays the same instance, and Deserialize fills it in place.
        /// </summary>
        public PriorityConfig Config { get; } = new PriorityConfig();

        public override CommandEnum Command
        {
            get { return CommandEnum.SetPriorityConfig; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            Config.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Config.Deserialize(reader);
        }
    }
}
