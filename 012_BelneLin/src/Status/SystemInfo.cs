/*
 * Describes one configured system: its identity, channel and system type, caption, DTMF and audio
 * switches, the GUIDs of its private-call and data channels, its services, channels and equipment,
 * optional timeouts, and a behavior object. Several read-only properties are computed from the
 * channel list. They decide whether the system is analog, which signaling it uses, whether
 * confirmed group data is allowed, and which custom targets apply. Update copies another instance
 * into this one, rebuilding the lists with new entries. The binary Serialize and Deserialize share
 * one fixed field order, with the behavior written and read last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;
using BelneLin.Status.Analog;
using BelneLin.Status.Behavior;

namespace BelneLin.Status
{
    public class SystemInfo : ISerializableObject
    {
        private Guid m_id = Guid.Empty;
        private ChannelTypes m_channelType;
        private SystemTypes m_systemType;
        private string m_systemName = string.Empty;
        private string m_caption = string.Empty;
        /// <summary>
        /// The Behavior setter turns null into SystemBehavior.Default. Update and Deserialize
        /// assign the field directly.
        /// </summary>
        private SystemBehavior m_behavior = SystemBehavior.Default;
        private bool m_recordAudio = true;
        private bool m_allowDtmfCalls = true;
        private bool m_allowDtmfCommands = true;
        private string m_dtmfMute = string.Empty;
        private string m_dtmfUnmute = string.Empty;
        private Guid m_privateCallChannel = Guid.Empty;
        private Guid m_sendDataChannel = Guid.Empty;
        private Guid m_revertDataChannel = Guid.Empty;
        private bool m_useVirtualChannels;
        /// <summary>
        /// The three lists are readonly and their properties hand out these same instances. Update
        /// and Deserialize therefore clear and refill them instead of replacing them.
        /// </summary>
        private readonly List<ServiceInfo> m_services = new List<ServiceInfo>();
        private readonly List<ServiceInfo> m_channels = new List<ServiceInfo>();
        private readonly List<EquipmentInfo> m_equipments = new List<EquipmentInfo>();

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public ChannelTypes ChannelType
        {
            get { return m_channelType; }
            set { m_channelType = value; }
        }

        public SystemTypes SystemType
        {
            get { return m_systemType; }
            set { m_systemType = value; }
        }

        /// <summary>
        /// Counts as radio any system type except the six listed here. A new type added to
        /// SystemTypes is treated as radio unless it is also excluded here.
        /// </summary>
        public bool IsRadioSystem
        {
            get
            {
                return SystemType != SystemTypes.Phone && SystemType != SystemTypes.Mobile &&
                       SystemType != SystemTypes.Intercom && SystemType != SystemTypes.IPChannel &&
                       SystemType != SystemTypes.Announcement && SystemType != SystemTypes.Teltonika;
            }
        }

        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public bool UseVirtualChannels
        {
            get { return m_useVirtualChannels; }
            set { m_useVirtualChannels = value; }
        }

        public SystemBehavior Behavior
        {
            get { return m_behavior; }
            set { m_behavior = value ?? SystemBehavior.Default; }
        }

        public bool RecordAudio
        {
            get { return m_recordAudio; }
            set { m_recordAudio = value; }
        }

        public bool AllowDtmfCalls
        {
            get { return m_allowDtmfCalls; }
            set { m_allowDtmfCalls = value; }
        }

        public bool AllowDtmfCommands
        {
            get { return m_allowDtmfCommands; }
            set { m_allowDtmfCommands = value; }
        }

        public string DtmfMute
        {
            get { return m_dtmfMute; }
            set { m_dtmfMute = value; }
        }

        public string DtmfUnmute
        {
            get { return m_dtmfUnmute; }
            set { m_dtmfUnmute = value; }
        }

        public Guid PrivateCallChannel
        {
            get { return m_privateCallChannel; }
            set { m_privateCallChannel = value; }
        }

        public Guid SendDataChannel
        {
            get { return m_sendDataChannel; }
            set { m_sendDataChannel = value; }
        }

        public Guid RevertDataChannel
        {
            get { return m_revertDataChannel; }
            set { m_revertDataChannel = value; }
        }

        public List<ServiceInfo> Services
        {
            get { return m_services; }
        }

        public List<ServiceInfo> Channels
        {
            get { return m_channels; }
        }

        public List<EquipmentInfo> Equipments
        {
            get { return m_equipments; }
        }

        /// <summary>
        /// May be null. Update and Deserialize keep it null when the source carries no timeout
        /// data.
        /// </summary>
        public TimeoutInfo TimeoutConfig
        {
            get; set;
        }

        /// <summary>
        /// Is true only when the channel type is Physical, there is exactly one channel, that
        /// channel has a RadioMode, and its active mode is Analog. For example, a physical system
        /// with two channels gives false.
        /// </summary>
        public bool IsAnalog
        {
            get
            {
                if (m_channelType != ChannelTypes.Physical)
                {
                    return false;
                }

                if (m_channels.Count != 1)
                {
                    return false;
                }

                var rm = m_channels[0].RadioMode;
                if (rm == null)
                {
                    return false;
                }

                return rm.ActiveMode == RadioModes.Analog;
            }
        }

        public AnalogSignalingSystems AnalogSignalingSystem
        {
            get
            {
                if (!IsAnalog)
                {
                    return AnalogSignalingSystems.None;
                }

                // Index 0 exists here because IsAnalog has just confirmed there is exactly one
                // channel.
                var channel = m_channels[0];
                return channel.RadioMode?.Config.AnalogSignalingSystem ?? AnalogSignalingSystems.None;

            }
        }

        /// <summary>
        /// Is true as soon as any active channel's config allows confirmed group data. An empty
        /// channel list gives false.
        /// </summary>
        public bool AllowGroupDataConfirmed
        {
            get
            {
                foreach (var channel in m_channels)
                {
                    if (channel.State.Active && channel.RadioMode.Config.AllowGroupDataConfirmed)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool UseCustomTargets
        {
            // Is true if at least one channel's config enables custom targets. An empty list gives
            // false.
            get { return m_channels.Exists(c => c.RadioMode.Config.UseCustomTargets); }
        }

        /// <summary>
        /// Builds a new merged list on each call, going through the channels in order, and keeps
        /// the first target seen for each key. For example, channel A with keys 1 and 2 plus
        /// channel B with keys 2 and 3 gives keys 1, 2 and 3, with key 2 taken from A.
        /// </summary>
        public List<KeyValuePair<int, CustomTarget>> CustomTargets
        {
            get
            {
                var result = new List<KeyValuePair<int, CustomTarget>>();
                foreach (var channel in m_channels)
                {
                    if (channel.RadioMode.Config.UseCustomTargets)
                    {
                        foreach (var target in channel.RadioMode.Config.CustomTargets)
                        {
                            if (!result.Exists(t => t.Key == target.Key))
                            {
                                result.Add(target);
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Plain fields are assigned from the source. The behavior reference is shared with the
        /// source, not duplicated.
        /// </summary>
        public void Update(SystemInfo value)
        {
            m_id = value.m_id;

            m_channelType = value.m_channelType;
            m_systemType = value.m_systemType;
            m_systemName = value.m_systemName;
            m_caption = value.m_caption;
            m_behavior = value.m_behavior;
            m_recordAudio = value.m_recordAudio;
            m_allowDtmfCalls = value.m_allowDtmfCalls;
            m_allowDtmfCommands = value.m_allowDtmfCommands;
            m_dtmfMute = value.m_dtmfMute;
            m_dtmfUnmute = value.m_dtmfUnmute;
            m_privateCallChannel = value.PrivateCallChannel;
            m_sendDataChannel = value.SendDataChannel;
            m_revertDataChannel = value.RevertDataChannel;
            m_useVirtualChannels = value.UseVirtualChannels;

            // Each list is rebuilt from entries constructed from the source's entries. Changing
            // the source list afterwards therefore does not change this one.
            m_services.Clear();
            foreach (var info in value.m_services)
            {
                m_services.Add(new ServiceInfo(info));
            }

            m_channels.Clear();
            foreach (var info in value.m_channels)
            {
                m_channels.Add(new ServiceInfo(info));
            }

            m_equipments.Clear();
            foreach (var info in value.m_equipments)
            {
                m_equipments.Add(new EquipmentInfo(info));
            }

            // Reuses an existing TimeoutConfig and copies into it, creating one only when none
            // exists. A source without timeouts clears it here.
            if (value.TimeoutConfig != null)
            {
                if (TimeoutConfig == null)
                {
                    TimeoutConfig = new TimeoutInfo();
                }

                TimeoutConfig.Update(value.TimeoutConfig);
            }
            else
            {
                TimeoutConfig = null;
            }
        }

        /// <summary>
        /// Layout: GUIDs as 16 raw bytes, both enums as one byte each, and strings length-prefixed
        /// by BinaryWriter. The enum values must fit in a byte to survive the cast.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_id.ToByteArray());
            writer.Write((byte)m_channelType);
            writer.Write((byte)m_systemType);
            writer.Write(m_systemName);
            writer.Write(m_caption);
            writer.Write(m_recordAudio);
            writer.Write(m_allowDtmfCalls);
            writer.Write(m_allowDtmfCommands);
            writer.Write(m_dtmfMute);
            writer.Write(m_dtmfUnmute);
            writer.Write(m_privateCallChannel.ToByteArray());
            writer.Write(m_sendDataChannel.ToByteArray());
            writer.Write(m_revertDataChannel.ToByteArray());
            writer.Write(m_useVirtualChannels);

            // Each count is written as a ushort, so a list must hold at most 65535 entries for the
            // count to match what follows.
            writer.Write((ushort)m_services.Count);
            foreach (var info in m_services)
            {
                info.Serialize(writer);
            }

            writer.Write((ushort)m_channels.Count);
            foreach (var info in m_channels)
            {
                info.Serialize(writer);
            }

            writer.Write((ushort)m_equipments.Count);
            foreach (var info in m_equipments)
            {
                info.Serialize(writer);
            }

            // A one-byte presence flag comes before the timeout data, so the reader knows whether
            // to expect it.
            writer.Write(TimeoutConfig != null);
            if (TimeoutConfig != null)
            {
                TimeoutConfig.Serialize(writer);
            }

            m_behavior.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            // Reads 16 bytes for each GUID, matching the ToByteArray output written by Serialize.
            m_id = new Guid(reader.ReadBytes(16));
            m_channelType = (ChannelTypes)reader.ReadByte();
            m_systemType = (SystemTypes)reader.ReadByte();
            m_systemName = reader.ReadString();
            m_caption = reader.ReadString();
            m_recordAudio = reader.ReadBoolean();
            m_allowDtmfCalls = reader.ReadBoolean();
            m_allowDtmfCommands = reader.ReadBoolean();
            m_dtmfMute = reader.ReadString();
            m_dtmfUnmute = reader.ReadString();
            m_privateCallChannel = new Guid(reader.ReadBytes(16));
            m_sendDataChannel = new Guid(reader.ReadBytes(16));
            m_revertDataChannel= new Guid(reader.ReadBytes(16));
            m_useVirtualChannels = reader.ReadBoolean();

            // Each list is cleared and then refilled. Every entry constructor consumes its own
            // bytes from the reader before the next count is read.
            int count = reader.ReadUInt16();
            m_services.Clear();
            for (int i = 0; i < count; ++i)
            {
                m_services.Add(new ServiceInfo(reader));
            }

            count = reader.ReadUInt16();
            m_channels.Clear();
            for (int i = 0; i < count; ++i)
            {
                m_channels.Add(new ServiceInfo(reader));
            }

            count = reader.ReadUInt16();
            m_equipments.Clear();
            for (int i = 0; i < count; ++i)
            {
                m_equipments.Add(new EquipmentInfo(reader));
            }

            if (reader.ReadBoolean())
            {
                if (TimeoutConfig == null)
                {
                    TimeoutConfig = new TimeoutInfo();
                }

                TimeoutConfig.Deserialize(reader);
            }
            else
            {
                TimeoutConfig = null;
            }

            // Reads the behavior last, as Serialize wrote it, and replaces it with the object that
            // SystemBehavior.Create returns.
            m_behavior = SystemBehavior.Create(reader);
        }

        /// <summary>
        /// Anything that formats this object as text shows its caption.
        /// </summary>
        public override string ToString()
        {
            return m_caption;
        }
    }
}
