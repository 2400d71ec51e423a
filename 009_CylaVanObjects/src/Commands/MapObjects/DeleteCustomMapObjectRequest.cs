/*
 * Requests deletion of a custom image map object, sending the whole image through its own
 * Serialize and rebuilding it with the CustomImage reader constructor.
 */
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class DeleteCustomMapObjectRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.DeleteCustomMapObject;

        private CustomImage m_customMapObject;
        public CustomImage CustomMapObject { get => m_customMapObject; set => m_customMapObject = value; }

        public DeleteCustomMapObjectRequest()
        {
        }

        public DeleteCustomMapObjectRequest(CustomImage mapObject)
        {
            m_customMapObject = mapObject;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // The image must be assigned before sending; the parameterless constructor leaves it
            // null.
            m_customMapObject.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_customMapObject = new CustomImage(reader);
        }
    }
}
