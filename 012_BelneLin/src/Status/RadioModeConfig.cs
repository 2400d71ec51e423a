using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Status.Analog;

namespace BelneLin.Status
{
    /// <summary>
    /// Radio configuration of a channel: its zones with their channels, the talk groups it
    /// monitors, analog signalling and custom call targets. The station classes write the XML
    /// form themselves; the binary form travels inside ServiceInfo.
    /// </summary>
    public class RadioModeConfig
    {
        private List<long> m_radioGroups = new List<long>();

        public List<RadioZone> Zones { get; } = new List<RadioZone>();

        /// <summary>
        /// Setting copies the given ids into a new list, so the list can always grow.
        /// </summary>
        public IList<long> RadioGroups
        {
            get { return m_radioGroups; }
            set { m_radioGroups = new List<long>(value ?? new long[0]); }
        }

        public bool TransmitStartAlways { get; set; }
        public bool AllowImpoliteAccess { get; set; }
        public bool AllowTerminateTransmit { get; set; }
        public bool AllowGroupDataConfirmed { get; set; }
        public Guid PrivateCallMasterId { get; set; }
        public Guid DataSendMasterId { get; set; }
        public AnalogSignalingSystems AnalogSignalingSystem { get; set; }
        public QuickCallConfig QuickCall1Config { get; } = new QuickCallConfig(AnalogSignalingSystems.QuickCall1);
        public QuickCallConfig QuickCall2Config { get; } = new QuickCallConfig(AnalogSignalingSystems.QuickCall2);
        public ScanConfig ScanConfig { get; set; } = new ScanConfig();
        public Select5Config Select5Config { get; } = new Select5Config();
        public bool UseCustomTargets { get; set; }
        public List<KeyValuePair<int, CustomTarget>> CustomTargets { get; } = new List<KeyValuePair<int, CustomTarget>>();

        /// <summary>
        /// The zone and channel lists are read from the radio while it runs.
        /// </summary>
        public void MergeRuntime(RadioModeConfig source)
        {
            Zones.Clear();
            Zones.AddRange(source.Zones);
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Zones.Count);
            foreach (RadioZone zone in Zones)
            {
                zone.Serialize(writer);
            }
            writer.Write(m_radioGroups.Count);
            foreach (long id in m_radioGroups)
            {
                writer.Write(id);
            }
            writer.Write(TransmitStartAlways);
            writer.Write(AllowImpoliteAccess);
            writer.Write(AllowTerminateTransmit);
            writer.Write(AllowGroupDataConfirmed);
            writer.Write(PrivateCallMasterId.ToByteArray());
            writer.Write(DataSendMasterId.ToByteArray());
            writer.Write((byte)AnalogSignalingSystem);
            QuickCall1Config.Serialize(writer);
            QuickCall2Config.Serialize(writer);
            ScanConfig.Serialize(writer);
            Select5Config.Serialize(writer);
            writer.Write(UseCustomTargets);
            writer.Write(CustomTargets.Count);
            foreach (var target in CustomTargets)
            {
                writer.Write(target.Key);
                target.Value.Serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Zones.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                Zones.Add(new RadioZone(reader));
            }
            m_radioGroups.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                m_radioGroups.Add(reader.ReadInt64());
            }
            TransmitStartAlways = reader.ReadBoolean();
            AllowImpoliteAccess = reader.ReadBoolean();
            AllowTerminateTransmit = reader.ReadBoolean();
            AllowGroupDataConfirmed = reader.ReadBoolean();
            PrivateCallMasterId = new Guid(reader.ReadBytes(16));
            DataSendMasterId = new Guid(reader.ReadBytes(16));
            AnalogSignalingSystem = (AnalogSignalingSystems)reader.ReadByte();
            QuickCall1Config.Deserialize(reader);
            QuickCall2Config.Deserialize(reader);
            ScanConfig.Deserialize(reader);
            Select5Config.Deserialize(reader);
            UseCustomTargets = reader.ReadBoolean();
            CustomTargets.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                int key = reader.ReadInt32();
                CustomTargets.Add(new KeyValuePair<int, CustomTarget>(key, new CustomTarget(reader)));
            }
        }
    }

    /// <summary>
    /// The radio mode a channel works in now, with its configuration.
    /// </summary>
    public class RadioModeInfo
    {
        public RadioModes ActiveMode { get; set; }
        public RadioModeConfig Config { get; } = new RadioModeConfig();

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)ActiveMode);
            Config.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            ActiveMode = (RadioModes)reader.ReadByte();
            Config.Deserialize(reader);
        }
    }

    public class RadioZone
    {
        public RadioZone(int id, string name)
        {
            Id = id;
            Name = name ?? string.Empty;
        }

        public RadioZone(BinaryReader reader)
        {
            Id = reader.ReadInt32();
            Name = reader.ReadString();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                Channels.Add(new RadioChannel(reader));
            }
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public List<RadioChannel> Channels { get; } = new List<RadioChannel>();

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Id);
            writer.Write(Name);
            writer.Write(Channels.Count);
            foreach (RadioChannel channel in Channels)
            {
                channel.Serialize(writer);
            }
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A channel of a zone; ChannelId is the radio's own text id where it has one.
    /// </summary>
    public class RadioChannel
    {
        public RadioChannel(int id, string name, int defaultRadioGroupId = 0)
        {
            Id = id;
            Name = name ?? string.Empty;
            DefaultRadioGroupId = defaultRadioGroupId;
        }

        public RadioChannel(BinaryReader reader)
        {
            Id = reader.ReadInt32();
            Name = reader.ReadString();
            ChannelId = reader.ReadString();
            DefaultRadioGroupId = reader.ReadInt32();
            Frequency = reader.ReadUInt64();
            HasCTCSS = reader.ReadBoolean();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string ChannelId { get; set; } = string.Empty;
        public int DefaultRadioGroupId { get; set; }
        public ulong Frequency { get; set; }
        public bool HasCTCSS { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Id);
            writer.Write(Name);
            writer.Write(ChannelId ?? string.Empty);
            writer.Write(DefaultRadioGroupId);
            writer.Write(Frequency);
            writer.Write(HasCTCSS);
        }

        public override string ToString() => Name;
    }
}
