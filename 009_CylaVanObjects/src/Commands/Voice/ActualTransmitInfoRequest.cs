/*
 * Request tagged with the ActualTransmitsInfo command that has no body: Serialize writes nothing
 * and Deserialize reads nothing, so the command alone carries its meaning.
 */
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Commands.Voice
{
    public class ActualTransmitInfoRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ActualTransmitsInfo; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
