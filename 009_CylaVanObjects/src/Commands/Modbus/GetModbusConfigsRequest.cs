/*
 * Modbus configuration request built on BaseObjectRequest, which carries a request type and a
 * ModbusConfig. This class only fixes the command id.
 */
using CylaVan.Objects.Modbus;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus
{
    public class GetModbusConfigsRequest : BaseObjectRequest<ModbusConfig>
    {
        public GetModbusConfigsRequest(RequestEnum requestType, ModbusConfig obj) : base(requestType, obj)
        {
        }

        public GetModbusConfigsRequest()
        {
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.GetModbusConfigsRequest; }
        }
    }
}
