/*
 * Event action holding one map object. It is stored after a version byte by the object's own
 * Serialize and rebuilt on read through the BaseGpsMapObject.Create factory, whose result replaces
 * the default empty polygon.
 */
using System.IO;
using CylaVan.Objects.Map;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionChangeMapObject : EventAction
    {
        private const byte C_VERSION = 1;

        public BaseGpsMapObject MapObject { set; get; } = new MapObjectPolygon(0);

        public EventActionChangeMapObject() { }

        public EventActionChangeMapObject(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.ChangeMapObject;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            MapObject.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            // Create must consume exactly the bytes MapObject.Serialize produced, or any data
            // after this action will be misread.
            MapObject = BaseGpsMapObject.Create(reader);
        }
    }
}
