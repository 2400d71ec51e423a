/*
 * Virtual Modbus device request that reuses BaseObjectRequest for the request type and the
 * VirtualModbusDevice. This class only supplies the command id.
 */
using CylaVan.Objects.Modbus;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus
{
    public class VirtualModbusDeviceRequest : BaseObjectRequest<VirtualModbusDevice>
    {
        public VirtualModbusDeviceRequest()
        {
        }

        public VirtualModbusDeviceRequest(RequestEnum requestType, VirtualModbusDevice obj) : base(requestType, obj)
        {
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.VirtualModbusDeviceRequest; }
        }
    }
}
