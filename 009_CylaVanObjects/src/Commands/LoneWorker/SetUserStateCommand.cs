/*
 * Command that carries a radio id and a lone worker state id, each written as an unsigned 32-bit
 * value.
 */
using CylaVan.Objects.Profiles.RequestToTalkProfiles;
using BelneLin.Common;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.LoneWorker
{
    public class SetUserStateCommand : IRequest
    {
        public uint RadioId { get; set; }
        public uint LoneWorkerStateId { get; set; }
        public CommandEnum Command => CommandEnum.SetUserState;
        /// <summary>
        /// Reads in the same order Serialize writes, 8 bytes in all; swapping the two reads would
        /// exchange the ids silently.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            RadioId = reader.ReadUInt32();
            LoneWorkerStateId = reader.ReadUInt32();
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(RadioId);
            writer.Write(LoneWorkerStateId);
        }
    }
}
