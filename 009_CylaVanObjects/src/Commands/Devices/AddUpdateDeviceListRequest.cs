/*
 * Sends one device list to be added or updated, writing it with the list's own Serialize and
 * rebuilding it from the reader on receipt.
 */
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Devices;

namespace CylaVan.Objects.Commands.Devices
{
    public class AddUpdateDeviceListRequest : RequestBase
    {
        private DeviceList m_list;
        public DeviceList List
        {
            get { return m_list; }
            set { m_list = value; }
        }

        public AddUpdateDeviceListRequest(DeviceList list)
        {
            m_list = list;
        }

        /// <summary>
        /// Starts with an empty list so Serialize has an object to write even when no list was
        /// supplied.
        /// </summary>
        public AddUpdateDeviceListRequest()
        {
            m_list = new DeviceList();
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.AddUpdateDeviceList; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            m_list.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_list = new DeviceList(reader);
        }
    }
}
