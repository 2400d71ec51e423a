/*
 * Wraps a device in a base object request, each constructor passing its arguments on to the
 * generic base and the class adding only its command code.
 */
using System.Collections.Generic;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Devices;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
    public class DeviceRequest : BaseObjectRequest<Device>
    {
        public DeviceRequest()
        {
        }

        public DeviceRequest(RequestEnum requestType, Device obj) : base(requestType, obj)
        {
        }

        public DeviceRequest(Device device, List<int> logicalGroups) : base(device, logicalGroups)
        {
        }

        public DeviceRequest(Device device, List<FieldValuePair> customFields) : base(device, customFields)
        {
        }

        /// <summary>
        /// The base constructor takes custom fields before logical groups, so the arguments are
        /// swapped here relative to this signature.
        /// </summary>
        public DeviceRequest(Device device, List<int> logicalGroups, List<FieldValuePair> customFields) :
            base(device, customFields, logicalGroups)
        {
        }

        public override CommandEnum Command => CommandEnum.DeviceRequest;
    }
}
