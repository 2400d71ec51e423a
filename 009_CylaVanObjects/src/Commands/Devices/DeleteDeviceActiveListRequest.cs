/*
 * Asks for removal of an active list by its integer id, which is the whole payload: four bytes
 * written by Serialize and read back by Deserialize.
 */
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Devices;

namespace CylaVan.Objects.Commands.Devices
{
    public class DeleteDeviceActiveListRequest : RequestBase
    {
        private int m_listId;

        public override CommandEnum Command
        {
            get
            {
                return CommandEnum.DeleteDeviceActiveList;
            }
        }

        public int ListId
        {
            get { return m_listId; }
            set { m_listId = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // ListId is 0 if it was never set.
            writer.Write(m_listId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_listId = reader.ReadInt32();
        }
    }
}
