/*
 * Contract for a command that reports its own code and writes or reads itself through binary
 * streams.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands
{
    public interface IRequest
    {
        CommandEnum Command { get; }
        void Serialize(BinaryWriter writer);
        void Deserialize(BinaryReader reader);
    }
}
