/*
 * Sends station service information. The ServiceInfo writes itself, and the receiver creates an
 * empty ServiceInfo and lets it read its own fields from the stream.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Station
{
    public class UpdateStationInfoRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.UpdateStationInfoRequest;

        /// <summary>
        /// Default constructor
        /// </summary>
        public UpdateStationInfoRequest()
        {
        }

        //---------------------------------------------------------------------------
        public UpdateStationInfoRequest(ServiceInfo serviceInfo)
        {
            ServiceInfo = serviceInfo;
        }

        public ServiceInfo ServiceInfo { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // ServiceInfo must be set first. The default constructor leaves it null.
            ServiceInfo.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // A new instance is needed because ServiceInfo.Deserialize fills an existing object.
            ServiceInfo = new  ServiceInfo();
            ServiceInfo.Deserialize(reader);
        }
    }
}
