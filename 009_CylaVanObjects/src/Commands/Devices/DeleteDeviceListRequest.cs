/*
 * Requests deletion of a device list, sending the full list object rather than only an id; the
 * receiver rebuilds it through the DeviceList reader constructor.
 */
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Devices;

namespace CylaVan.Objects.Commands.Devices
{
    public class DeleteDeviceListRequest : RequestBase
    {
        private DeviceList m_list;

        public override CommandEnum Command
        {
            get
            {
                return CommandEnum.DeleteDeviceList;
            }
        }

        public DeviceList List
        {
            get { return m_list; }
            set { m_list = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // List must be assigned first, since no constructor here creates one.
            m_list.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_list = new DeviceList(reader);
        }
    }
}
