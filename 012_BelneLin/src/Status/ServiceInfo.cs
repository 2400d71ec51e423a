using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status
{
    /// <summary>
    /// A service or channel of a dispatch system as the server reports it: which station runs
    /// it, what it carries, whether it is up and, for channels, the radio mode.
    /// </summary>
    public class ServiceInfo : ISerializableObject
    {
        public ServiceInfo() { }

        public ServiceInfo(ServiceInfo source)
        {
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                source.Serialize(writer);
                stream.Position = 0;
                Deserialize(new BinaryReader(stream));
            }
        }

        public ServiceInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public StationTypes StationType { get; set; }
        public ServiceTypes Type { get; set; }
        public ServiceStateInfo State { get; } = new ServiceStateInfo();
        public RadioModeInfo RadioMode { get; } = new RadioModeInfo();

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Id.ToByteArray());
            writer.Write(Name ?? string.Empty);
            writer.Write((byte)StationType);
            writer.Write((byte)Type);
            writer.Write(State.Active);
            RadioMode.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            Id = new Guid(reader.ReadBytes(16));
            Name = reader.ReadString();
            StationType = (StationTypes)reader.ReadByte();
            Type = (ServiceTypes)reader.ReadByte();
            State.Active = reader.ReadBoolean();
            RadioMode.Deserialize(reader);
        }

        public override string ToString() => Name;
    }

    public class ServiceStateInfo
    {
        public bool Active { get; set; }
    }

    /// <summary>
    /// The server's view of its systems; every service and channel of them is a service.
    /// </summary>
    public class ServerStatus : ISerializableObject
    {
        public ServerStatus() { }

        public ServerStatus(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public List<SystemInfo> Systems { get; } = new List<SystemInfo>();

        /// <summary>The ids of all channels of all systems, joined: it changes when the channel set changes.</summary>
        public string ChannelsKey => string.Join(";", System.Linq.Enumerable.Select(System.Linq.Enumerable.SelectMany(Systems, s => s.Channels), c => c.Id.ToString()));

        public IEnumerable<ServiceInfo> GetAllServices()
        {
            foreach (SystemInfo system in Systems)
            {
                foreach (ServiceInfo info in system.Services)
                    yield return info;
                foreach (ServiceInfo info in system.Channels)
                    yield return info;
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((ushort)Systems.Count);
            foreach (SystemInfo system in Systems)
                system.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            Systems.Clear();
            for (int i = reader.ReadUInt16(); i > 0; i--)
            {
                var system = new SystemInfo();
                system.Deserialize(reader);
                Systems.Add(system);
            }
        }
    }

    /// <summary>
    /// A piece of equipment of a system and whether it answers.
    /// </summary>
    public class EquipmentInfo : ISerializableObject
    {
        public EquipmentInfo() { }

        public EquipmentInfo(EquipmentInfo source)
        {
            Id = source.Id;
            Name = source.Name;
            Available = source.Available;
        }

        public EquipmentInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Available { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Id.ToByteArray());
            writer.Write(Name ?? string.Empty);
            writer.Write(Available);
        }

        public void Deserialize(BinaryReader reader)
        {
            Id = new Guid(reader.ReadBytes(16));
            Name = reader.ReadString();
            Available = reader.ReadBoolean();
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A named call target of a channel beyond its radios and groups.
    /// </summary>
    public class CustomTarget
    {
        public CustomTarget() { }

        public CustomTarget(BinaryReader reader)
        {
            Name = reader.ReadString();
            TargetId = reader.ReadUInt32();
            CallType = (AudioPath.AudioPathType)reader.ReadInt32();
        }

        public string Name { get; set; } = string.Empty;
        public uint TargetId { get; set; }
        public AudioPath.AudioPathType CallType { get; set; } = AudioPath.AudioPathType.GroupCall;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name ?? string.Empty);
            writer.Write(TargetId);
            writer.Write((int)CallType);
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A site of another system that a station reaches: its name and radio id range.
    /// </summary>
    public class ExternalSiteInfo
    {
        public string Name { get; set; } = string.Empty;
        public string RadioRange { get; set; } = string.Empty;

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", Name);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioRange", RadioRange);
        }

        public void Deserialize(XmlElement node)
        {
            Name = XmlHelper.GetAttributeValue(node, "Name", Name);
            RadioRange = XmlHelper.GetAttributeValue(node, "RadioRange", RadioRange);
        }
    }

    /// <summary>
    /// The privacy key used for one radio id.
    /// </summary>
    public class PrivacyRadioKeyInfo
    {
        public PrivacyRadioKeyInfo() { }

        /// <summary>
        /// Throws when RadioId or KeyId is missing or not a number.
        /// </summary>
        public PrivacyRadioKeyInfo(XmlElement node)
        {
            RadioId = uint.Parse(XmlHelper.GetAttributeValue(node, "RadioId"));
            KeyId = int.Parse(XmlHelper.GetAttributeValue(node, "KeyId"));
        }

        public uint RadioId { get; set; }
        public int KeyId { get; set; }

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioId", RadioId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "KeyId", KeyId);
        }
    }

    /// <summary>
    /// The output commands configured for a station's I/O pins.
    /// </summary>
    public class StationIOConfig : ISerializableObject
    {
        public List<StationOutputConfig> Outputs { get; } = new List<StationOutputConfig>();

        public bool IsEmpty => Outputs.Count == 0;

        public void Clear() => Outputs.Clear();

        public void Update(StationIOConfig source)
        {
            Outputs.Clear();
            foreach (StationOutputConfig output in source.Outputs)
            {
                var copy = new StationOutputConfig();
                copy.Update(output);
                Outputs.Add(copy);
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as StationIOConfig;
            if (other == null || other.Outputs.Count != Outputs.Count)
                return false;
            for (int i = 0; i < Outputs.Count; i++)
            {
                if (!Outputs[i].Equals(other.Outputs[i]))
                    return false;
            }
            return true;
        }

        public override int GetHashCode() => Outputs.Count;

        public void Serialize(XmlElement node)
        {
            foreach (StationOutputConfig output in Outputs)
            {
                output.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node, "Output"));
            }
        }

        /// <summary>
        /// Reads Output elements; an old agent file has Pin elements instead, each giving an ON
        /// and an OFF command.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            Outputs.Clear();
            foreach (XmlElement outputNode in node.SelectNodes("Output"))
            {
                var output = new StationOutputConfig();
                output.Deserialize(outputNode);
                Outputs.Add(output);
            }
            foreach (XmlElement pinNode in node.SelectNodes("Pin"))
            {
                foreach (bool value in new[] { true, false })
                {
                    var output = new StationOutputConfig();
                    output.DeserializeOld(pinNode, value);
                    Outputs.Add(output);
                }
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((ushort)Outputs.Count);
            foreach (StationOutputConfig output in Outputs)
                output.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            Outputs.Clear();
            for (int i = reader.ReadUInt16(); i > 0; i--)
            {
                var output = new StationOutputConfig();
                output.Deserialize(reader);
                Outputs.Add(output);
            }
        }
    }

    /// <summary>
    /// Marks a station property that belongs to the stored configuration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistenceDataAttribute : Attribute
    {
    }

    /// <summary>
    /// Writes and reads a list of serializable items as a count followed by the items.
    /// </summary>
    public class SerializableCollection<T> : ISerializableObject where T : ISerializableObject, new()
    {
        private readonly List<T> m_items;

        public SerializableCollection(List<T> items)
        {
            m_items = items;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_items.Count);
            foreach (T item in m_items)
                item.Serialize(writer);
        }

        /// <summary>
        /// Replaces the items of the wrapped list.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            m_items.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                var item = new T();
                item.Deserialize(reader);
                m_items.Add(item);
            }
        }
    }
}
