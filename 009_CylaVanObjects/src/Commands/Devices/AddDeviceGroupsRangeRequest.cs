/*
 * Carries a batch of device groups in one request; the list is written and read through collection
 * helpers, so sender and receiver must agree on that helper's layout.
 */
using BelneLin.Network;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Devices
{
    public class AddDeviceGroupsRangeRequest : RequestBase
    {
        public AddDeviceGroupsRangeRequest()
        {
            
        }

        /// <summary>
        /// List.AddRange throws on a null sequence; the property initializer has already created
        /// the list before this body runs.
        /// </summary>
        public AddDeviceGroupsRangeRequest(IEnumerable<DeviceGroup> groups)
        {
            DeviceGroups.AddRange(groups);
        }

        public override CommandEnum Command => CommandEnum.AddDeviceGroupsRange;

        public List<DeviceGroup> DeviceGroups { get; set; } = new List<DeviceGroup>();

        public override void Serialize(BinaryWriter writer)
        {
            DeviceGroups.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceGroups.Deserialize(reader);
        }
    }
}
