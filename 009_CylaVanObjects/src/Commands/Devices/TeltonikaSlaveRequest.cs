/*
 * Sends a device under its own command code, reusing the generic base request for the device, its
 * request type, logical groups and custom fields.
 */
using System.Collections.Generic;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Devices;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
    public class TeltonikaSlaveRequest : BaseObjectRequest<Device>
    {
        public override CommandEnum Command => CommandEnum.TeltonikaSlaveRequest;

        public TeltonikaSlaveRequest()
        {
        }

        public TeltonikaSlaveRequest(RequestEnum requestType, Device device) : base(requestType, device)
        {
        }

        /// <summary>
        /// As in the base constructor, custom fields are passed ahead of logical groups.
        /// </summary>
        public TeltonikaSlaveRequest(Device device, List<int> logicalGroups, List<FieldValuePair> customFields) :
            base(device, customFields, logicalGroups)
        {
        }
    }
}
