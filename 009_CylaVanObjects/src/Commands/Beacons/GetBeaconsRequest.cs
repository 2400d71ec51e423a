/*
 * Request sent under the GetDevices command, carrying one boolean filter, Registered.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetDevices;

        /// <summary>
        /// Defaults to true, so a request built without setting it is sent with Registered set.
        /// </summary>
        public bool Registered { get; set; } = true;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Registered);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Registered = reader.ReadBoolean();
        }
    }
}
