using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status
{
    /// <summary>
    /// A time slot of a MOTOTRBO repeater, or in trunked modes one of its audio paths: the talk
    /// groups it carries, its privacy key and its volume.
    /// </summary>
    public class StationInfoMototrboSlot : StationInfoCommon
    {
        private readonly RadioModeConfig m_radioConfig = new RadioModeConfig();
        private readonly VolumeInfo m_volume = new VolumeInfo();

        public byte SlotId { get; set; }
        public bool PrivacyUsed { get; set; }
        public int PrivacyKeyId { get; set; }
        public RadioModeConfig RadioConfig => m_radioConfig;
        public VolumeInfo Volume => m_volume;

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SlotID", SlotId);
            XmlElement privacyNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");
            XmlHelper.AppendAttribute(node.OwnerDocument, privacyNode, "Used", PrivacyUsed);
            XmlHelper.AppendAttribute(node.OwnerDocument, privacyNode, "KeyId", PrivacyKeyId);
            XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
            XmlElement radioGroupsNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "RadioGroups");
            foreach (long radioGroup in m_radioConfig.RadioGroups)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup"), "RadioID", radioGroup);
            }
            XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
            m_volume.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node, "Volume"));
        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            SlotId = (byte)XmlHelper.TryGetAttributeInt(node, "SlotID", SlotId);
            if (node.SelectSingleNode("Privacy") is XmlElement privacyNode)
            {
                PrivacyUsed = XmlHelper.TryGetAttributeBoolean(privacyNode, "Used", PrivacyUsed);
                PrivacyKeyId = XmlHelper.TryGetAttributeInt(privacyNode, "KeyId", PrivacyKeyId);
            }
            if (node.SelectSingleNode("RadioConfig") is XmlElement radioConfigNode)
            {
                var radioGroups = new List<long>();
                foreach (XmlElement radioGroupNode in radioConfigNode.SelectNodes("RadioGroups/RadioGroup"))
                {
                    radioGroups.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
                }
                m_radioConfig.RadioGroups = radioGroups;
                m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
            }
            if (node.SelectSingleNode("Volume") is XmlElement volumeNode)
            {
                m_volume.Deserialize(volumeNode);
            }
        }

        /// <summary>
        /// The short binary form: the common fields and the slot id.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(SlotId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            SlotId = reader.ReadByte();
        }

        /// <summary>
        /// The full binary form adds privacy, radio config and volume.
        /// </summary>
        public void SerializeFull(BinaryWriter writer)
        {
            Serialize(writer);
            writer.Write(PrivacyUsed);
            writer.Write(PrivacyKeyId);
            m_radioConfig.Serialize(writer);
            m_volume.Serialize(writer);
        }

        public void DeserializeFull(BinaryReader reader)
        {
            Deserialize(reader);
            PrivacyUsed = reader.ReadBoolean();
            PrivacyKeyId = reader.ReadInt32();
            m_radioConfig.Deserialize(reader);
            m_volume.Deserialize(reader);
        }

        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            if (source is StationInfoMototrboSlot slot)
            {
                m_volume.Update(slot.m_volume);
                m_radioConfig.MergeRuntime(slot.m_radioConfig);
            }
        }

        public override bool EqualsContent(StationInfoCommon other)
        {
            var slot = other as StationInfoMototrboSlot;
            return slot != null && base.EqualsContent(other) && SlotId == slot.SlotId && PrivacyUsed == slot.PrivacyUsed
                && PrivacyKeyId == slot.PrivacyKeyId && m_volume.EqualsContent(slot.m_volume)
                && m_radioConfig.TransmitStartAlways == slot.m_radioConfig.TransmitStartAlways
                && System.Linq.Enumerable.SequenceEqual(m_radioConfig.RadioGroups, slot.m_radioConfig.RadioGroups);
        }
    }

    /// <summary>
    /// The MNIS data gateway link of a repeater or gateway (UDP).
    /// </summary>
    public class StationInfoMototrboMNIS : StationInfoCommon
    {
        public int Port { get; set; } = 4005;

        /// <summary>
        /// Whether the owner shows this link for editing; not stored.
        /// </summary>
        public bool Visible { get; set; } = true;

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", Port);
        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            Port = XmlHelper.TryGetAttributeInt(node, "Port", Port);
        }

        public void SerializeFull(BinaryWriter writer)
        {
            Serialize(writer);
            writer.Write(Port);
        }

        public void DeserializeFull(BinaryReader reader)
        {
            Deserialize(reader);
            Port = reader.ReadInt32();
        }

        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield return new UsedPortInfo(Port, 1, ProtocolType.Udp, string.Empty, Properties.Resources.ServiceType_MNIS, UsedPortInfo.PortShareModes.Mnis);
        }
    }

    /// <summary>
    /// The DDMS presence notifier link: the notifier's port and, when not 0, its authentication
    /// port.
    /// </summary>
    public class StationInfoMototrboDDMS : StationInfoCommon
    {
        public int PortRemote { get; set; } = 50015;
        public int PortAuth { get; set; }

        /// <summary>
        /// Whether the owner shows this link for editing; not stored.
        /// </summary>
        public bool Visible { get; set; } = true;

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PortRemote", PortRemote);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PortAuth", PortAuth);
        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            PortRemote = XmlHelper.TryGetAttributeInt(node, "PortRemote", PortRemote);
            PortAuth = XmlHelper.TryGetAttributeInt(node, "PortAuth", PortAuth);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(PortRemote);
            writer.Write(PortAuth);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            PortRemote = reader.ReadInt32();
            PortAuth = reader.ReadInt32();
        }

        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield return new UsedPortInfo(PortRemote, 1, ProtocolType.Udp, string.Empty, Properties.Resources.ServiceType_DDMS, UsedPortInfo.PortShareModes.Ddms);
            if (PortAuth != 0)
                yield return new UsedPortInfo(PortAuth, 1, ProtocolType.Udp, string.Empty, Properties.Resources.ServiceType_DDMS, UsedPortInfo.PortShareModes.DdmsAuth);
        }
    }
}
