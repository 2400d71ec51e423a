using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Status
{
    /// <summary>
    /// Where the server routes a radio: the service (master radio) and the system it belongs to.
    /// </summary>
    public class RadioRouteInfo : ISerializableObject
    {
        public RadioRouteInfo() { }

        public RadioRouteInfo(BinaryReader reader) => Deserialize(reader);

        public Guid ServiceId { get; set; }
        public Guid SystemId { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(ServiceId.ToByteArray());
            writer.Write(SystemId.ToByteArray());
        }

        public void Deserialize(BinaryReader reader)
        {
            ServiceId = new Guid(reader.ReadBytes(16));
            SystemId = new Guid(reader.ReadBytes(16));
        }
    }

    /// <summary>
    /// Call priority levels the server gives to talk groups and radios, by id.
    /// </summary>
    public class PriorityConfig : ISerializableObject
    {
        public Dictionary<int, int> Priorities { get; } = new Dictionary<int, int>();

        public void Update(PriorityConfig source)
        {
            Priorities.Clear();
            foreach (var pair in source.Priorities)
                Priorities[pair.Key] = pair.Value;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Priorities.Count);
            foreach (var pair in Priorities)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Priorities.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
                Priorities[reader.ReadInt32()] = reader.ReadInt32();
        }
    }
}
