/*
 * Requests deletion of a map object, sending the whole object through its own Serialize and
 * rebuilding it on receipt with BaseGpsMapObject.Create, whose result is stored as a
 * BaseMapObject.
 */
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Map;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class DeleteMapObjectRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.DeleteMapObject; }
        }

        private BaseMapObject m_mapObject;
        public BaseMapObject MapObject
        {
            get { return m_mapObject; }
            set { m_mapObject = value; }
        }

        public DeleteMapObjectRequest()
        {
        }

        public DeleteMapObjectRequest(BaseMapObject mapObject)
        {
            m_mapObject = mapObject;
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            // MapObject must be assigned before sending; the parameterless constructor leaves it
            // null.
            m_mapObject.Serialize(writer);
        }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            m_mapObject = BaseGpsMapObject.Create(reader);
        }
    }
}
