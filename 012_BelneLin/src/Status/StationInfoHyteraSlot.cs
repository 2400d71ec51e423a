/*
 * Holds the settings of one slot-based station and saves them in two forms. The XML form writes
 * identifiers, the call path and privacy. For a station that is not a data radio it also writes
 * nested RadioConfig and Volume elements. On read, every top-level attribute falls back to the
 * current field value, so missing attributes keep the field initialiser defaults. The binary form
 * carries only the radio ID, peer ID, slot ID and data-radio flag after the base class data, and
 * leaves every other field as it is. Both forms call the base class first.
 */
using BelneLin.Common;
using BelneLin.Policies;
using BelneLin.Status.AudioPath;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace BelneLin.Status {
    public class StationInfoHyteraSlot : StationInfoCommon, ISerializableObject {
        int m_radioId = 64250;  // GRMS普通话务器默认Radio ID
        UInt32 m_peerId;
        Byte m_slotId;
        /// <summary>
        /// Saved as its UInt32 number, so reordering or renumbering AudioPathType members changes
        /// how saved elements load.
        /// </summary>
        BelneLin.Status.AudioPath.AudioPathType m_pathType = Status.AudioPath.AudioPathType.GroupCall;
        UInt32 m_targetId = 0;
        /// <summary>
        /// Saved and loaded as a plain int, with 60 when the attribute is absent on a fresh object.
        /// </summary>
        int m_messagingDelay = 60;
        bool m_privacyUsed = false;
        byte m_privacyKeyId = 0;
        bool m_isDataRadio = false;
        bool m_confirmPrivateCalls = true;

        /// <summary>
        /// Getter-only; callers and Deserialize change this object in place rather than replacing
        /// it.
        /// </summary>
        RadioModeConfig m_radioConfig = new RadioModeConfig();
        VolumeInfo m_volume = new VolumeInfo();

        public int RadioID {
            get { return this.m_radioId; }
            set { this.m_radioId = value; }
        }

        public UInt32 PeerId {
            get { return this.m_peerId; }
            set { this.m_peerId = value; }
        }

        public Byte SlotId {
            get { return this.m_slotId; }
            set { this.m_slotId = value; }
        }

        public AudioPathType PathType {
            get { return this.m_pathType; }
            set { this.m_pathType = value; }
        }

        public uint TargetId {
            get { return this.m_targetId; }
            set { this.m_targetId = value; }
        }

        public int MessagingDelay {
            get { return this.m_messagingDelay; }
            set { this.m_messagingDelay = value; }
        }

        public bool PrivacyUsed {
            get { return this.m_privacyUsed; }
            set { this.m_privacyUsed = value; }
        }

        public byte PrivacyKeyId {
            get { return this.m_privacyKeyId; }
            set { this.m_privacyKeyId = value; }
        }

        public bool IsDataRadio {
            get { return this.m_isDataRadio; }
            set { this.m_isDataRadio = value; }
        }

        public bool ConfirmPrivateCalls {
            get { return this.m_confirmPrivateCalls; }
            set { this.m_confirmPrivateCalls = value; }
        }

        public RadioModeConfig RadioConfig {
            get { return this.m_radioConfig; }
        }

        public VolumeInfo Volume {
            get { return this.m_volume; }
        }

        public override void Serialize(System.Xml.XmlElement node) {
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", this.m_radioId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PeerID", this.m_peerId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SlotID", this.m_slotId);
            // The enum is written as a number, and Deserialize casts the parsed number straight
            // back to AudioPathType.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PathType", (UInt32)this.m_pathType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TargetId", this.m_targetId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", this.m_isDataRadio);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfirmPrivateCalls", this.m_confirmPrivateCalls);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "MessagingDelay", this.m_messagingDelay);

            // Privacy is a child element with Used and KeyId attributes; Used is written with the
            // invariant culture, giving "True" or "False".
            XmlElement privacyNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");
            XmlHelper.AppendAttribute(node.OwnerDocument, privacyNode, "Used", this.m_privacyUsed.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AppendAttribute(node.OwnerDocument, privacyNode, "KeyId", this.m_privacyKeyId);

            // A data radio saves no RadioConfig or Volume element; on load their current contents
            // stay.
            if (false == this.m_isDataRadio) {
                XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
                XmlElement zonesNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Zones");
                foreach (RadioZone zone in this.m_radioConfig.Zones) {
                    XmlElement zoneNode = XmlHelper.AppendElement(node.OwnerDocument, zonesNode, "Zone");

                    XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneID", zone.Id);
                    XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneName", zone.Name);

                    XmlElement channelsNode = XmlHelper.AppendElement(node.OwnerDocument, zoneNode, "Channels");
                    foreach (RadioChannel channel in zone.Channels) {
                        XmlElement channelNode = XmlHelper.AppendElement(node.OwnerDocument, channelsNode, "Channel");

                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelID", channel.Id);
                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelName", channel.Name);
                    }
                }
                XmlElement radioGroupsNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "RadioGroups");
                foreach (long radioId in this.m_radioConfig.RadioGroups) {
                    XmlElement radioGroupNode = XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup");
                    XmlHelper.AppendAttribute(node.OwnerDocument, radioGroupNode, "RadioID", radioId);
                }
                // Both flags are child elements of RadioConfig, and Deserialize reads them with
                // XmlHelper.TryGetBoolean, falling back to the current values.
                XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "AllowTerminateTransmit", this.m_radioConfig.AllowTerminateTransmit);
                XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", this.m_radioConfig.TransmitStartAlways);

                XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
                this.m_volume.Serialize(volumeNode);
            }
        }

        public override void Deserialize(System.Xml.XmlElement node) {
            base.Deserialize(node);

            // Each fallback is the field's current value as text; for example, a missing RadioID
            // parses the default back to 64250, so an absent attribute leaves the field unchanged.
            this.m_radioId = Int32.Parse(XmlHelper.GetAttributeValue(node, "RadioID", this.m_radioId.ToString()));
            this.m_peerId = UInt32.Parse(XmlHelper.GetAttributeValue(node, "PeerID", this.m_peerId.ToString()));
            this.m_slotId = Byte.Parse(XmlHelper.GetAttributeValue(node, "SlotID", this.m_slotId.ToString()));
            this.m_pathType = (BelneLin.Status.AudioPath.AudioPathType)UInt32.Parse(XmlHelper.GetAttributeValue(node, "PathType", ((UInt32)this.m_pathType).ToString()));
            this.m_targetId = UInt32.Parse(XmlHelper.GetAttributeValue(node, "TargetId", this.m_targetId.ToString()));
            // IsDataRadio is read here, before the branch below that decides whether radio
            // configuration and volume are loaded.
            this.m_isDataRadio = Boolean.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio", this.m_isDataRadio.ToString()));
            this.m_confirmPrivateCalls = Boolean.Parse(XmlHelper.GetAttributeValue(node, "ConfirmPrivateCalls", this.m_confirmPrivateCalls.ToString()));
            this.m_messagingDelay = Int32.Parse(XmlHelper.GetAttributeValue(node, "MessagingDelay", this.m_messagingDelay.ToString()));

            XmlNode privacyNode = node.SelectSingleNode("Privacy");
            if (null != privacyNode) {
                // TryParse writes straight into the field, so text that fails to parse stores
                // false or 0 rather than keeping the previous value.
                Boolean.TryParse(XmlHelper.GetAttributeValue(privacyNode, "Used", this.m_privacyUsed.ToString(CultureInfo.InvariantCulture)), out this.m_privacyUsed);
                Byte.TryParse(XmlHelper.GetAttributeValue(privacyNode, "KeyId", this.m_privacyKeyId.ToString()), out this.m_privacyKeyId);
            }

            if (false == this.m_isDataRadio) {
                // When RadioConfig is present, Zones and RadioGroups are cleared and rebuilt; when
                // it is absent, both lists keep their current entries.
                XmlElement radioConfigNode = node.SelectSingleNode("RadioConfig") as XmlElement;
                if (null != radioConfigNode) {
                    this.m_radioConfig.Zones.Clear();
                    XmlElement zonesNode = radioConfigNode.SelectSingleNode("Zones") as XmlElement;
                    if (zonesNode != null) {
                        foreach (XmlElement zoneNode in zonesNode.SelectNodes("Zone")) {
                            // ZoneID, ChannelID and each group's RadioID are parsed with no
                            // fallback, unlike the top-level attributes.
                            RadioZone radioZone = new RadioZone(Int32.Parse(XmlHelper.GetAttributeValue(zoneNode, "ZoneID")),
                                                                XmlHelper.GetAttributeValue(zoneNode, "ZoneName"));
                            XmlElement channelsNode = zoneNode.SelectSingleNode("Channels") as XmlElement;
                            if (null != channelsNode) {
                                foreach (XmlElement channelNode in channelsNode.SelectNodes("Channel")) {
                                    RadioChannel radioChannel = new RadioChannel(Int32.Parse(XmlHelper.GetAttributeValue(channelNode, "ChannelID")),
                                                                                 XmlHelper.GetAttributeValue(channelNode, "ChannelName"));
                                    radioZone.Channels.Add(radioChannel);
                                }
                            }
                            this.m_radioConfig.Zones.Add(radioZone);
                        }
                    }

                    this.m_radioConfig.RadioGroups.Clear();
                    XmlElement radioGroupsNode = radioConfigNode.SelectSingleNode("RadioGroups") as XmlElement;
                    if (null != radioGroupsNode) {
                        foreach (XmlElement radioGroupNode in radioGroupsNode.SelectNodes("RadioGroup")) {
                            this.m_radioConfig.RadioGroups.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
                        }
                    }
                    this.m_radioConfig.AllowTerminateTransmit = XmlHelper.TryGetBoolean(radioConfigNode, "AllowTerminateTransmit", this.m_radioConfig.AllowTerminateTransmit);
                    this.m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", this.m_radioConfig.TransmitStartAlways);
                    // Set to false on every load that finds a RadioConfig element, whatever the
                    // object held before; the XML form does not store this flag.
                    this.m_radioConfig.AllowImpoliteAccess = false;
                }

                XmlElement volumeNode = node.SelectSingleNode("Volume") as XmlElement;
                if (null != volumeNode) {
                    this.m_volume.Deserialize(volumeNode);
                }
            }
        }

        /// <summary>
        /// Only these four fields follow the base data: Int32 radio ID, UInt32 peer ID, one byte
        /// slot ID, then the bool data-radio flag. Deserialize must read them in the same order.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer) {
            base.Serialize(writer);

            writer.Write(this.m_radioId);
            writer.Write(this.m_peerId);
            writer.Write(this.m_slotId);
            writer.Write(this.m_isDataRadio);
        }

        /// <summary>
        /// Path type, target, privacy, messaging delay, radio config and volume are not in the
        /// binary form, so they keep their current values here.
        /// </summary>
        public override void Deserialize(System.IO.BinaryReader reader) {
            base.Deserialize(reader);

            this.m_radioId = reader.ReadInt32();
            this.m_peerId = reader.ReadUInt32();
            this.m_slotId = reader.ReadByte();
            this.m_isDataRadio = reader.ReadBoolean();
        }
    }
}
