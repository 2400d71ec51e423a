/*
 * Wraps one SystemInfo object and passes both serialization directions to it, so the wire layout
 * is whatever SystemInfo writes and reads.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Station
{
    public class UpdateSystemInfoRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqUpdateSystemInfoRequest; }
        }

        public UpdateSystemInfoRequest() { }

        public UpdateSystemInfoRequest(SystemInfo systemInfo)
        {
            SystemInfo = systemInfo;
        }

        public SystemInfo SystemInfo { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // SystemInfo must be assigned before this call. The parameterless constructor leaves
            // it null.
            SystemInfo.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // A new instance is created on every read, so no values from an earlier object remain.
            SystemInfo = new SystemInfo();
            SystemInfo.Deserialize(reader);
        }
    }
}
