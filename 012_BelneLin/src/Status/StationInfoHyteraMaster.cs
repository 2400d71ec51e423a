/*
 * Holds the connection and audio settings of one station of this type and moves them to and from
 * an XML element. Serialize writes a Version attribute and the addressing and mode attributes. For
 * a station that is not a data radio it also writes the audio options and nested RadioConfig
 * (zones with channels, radio groups, TransmitStartAlways) and Volume elements. Deserialize reads
 * the same names back, falls back to current field values where the code supplies one, and uses
 * the version number to shift addresses saved in the older format. Both methods let the base class
 * handle its part of the element first.
 */
using BelneLin.Common;
using BelneLin.Policies;
using System;
using System.Net;
using System.Xml;

namespace BelneLin.Status {
    public class StationInfoHyteraMaster : StationInfoCommon {
        /// <summary>
        /// Written into every saved element; Deserialize treats a missing Version as 0 and any
        /// value below 2 as the older address format.
        /// </summary>
        static int C_VERSION = 2;

        bool m_isDataRadio;
        IPAddress m_address = IPAddress.None;
        int m_radioId = 64250;  // GRMS普通话务器默认Radio ID
        string m_player = string.Empty;
        string m_recorder = string.Empty;
        bool m_useFrontMicrophone;
        bool m_useSerialPort;
        string m_serialPortName = string.Empty;
        bool m_useInitTransmit = true;
        SystemTypes m_mode;
        string m_cpSiteName = string.Empty;
        bool m_cancelAlarmMode = true;
        /// <summary>
        /// Saved as whole seconds in the TXTimeout attribute.
        /// </summary>
        TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);

        /// <summary>
        /// Exposed through getter-only properties, so callers edit these objects in place, and
        /// Deserialize fills them in place too.
        /// </summary>
        RadioModeConfig m_radioConfig = new RadioModeConfig();
        VolumeInfo m_volume = new VolumeInfo();

        public StationInfoHyteraMaster() {
        }

        public IPAddress Address {
            get { return this.m_address; }
            set { this.m_address = value; }
        }

        public int RadioID {
            get { return this.m_radioId; }
            set { this.m_radioId = value; }
        }

        public bool IsDataRadio {
            get { return this.m_isDataRadio; }
            set { this.m_isDataRadio = value; }
        }

        public string Player {
            get { return this.m_player; }
            set { this.m_player = value; }
        }

        public string Recorder {
            get { return this.m_recorder; }
            set { this.m_recorder = value; }
        }

        public bool UseFrontMicrophone {
            get { return this.m_useFrontMicrophone; }
            set { this.m_useFrontMicrophone = value; }
        }

        public bool UseSerialPort {
            get { return this.m_useSerialPort; }
            set { this.m_useSerialPort = value; }
        }

        public string SerialPortName {
            get { return this.m_serialPortName; }
            set { this.m_serialPortName = value; }
        }

        public bool UseInitTransmit {
            get { return this.m_useInitTransmit; }
            set { this.m_useInitTransmit = value; }
        }

        public SystemTypes Mode {
            get { return m_mode; }
            set { m_mode = value; }
        }

        public string CPSiteName {
            get { return this.m_cpSiteName; }
            set { this.m_cpSiteName = value; }
        }

        public bool CancelAlarmMode {
            get { return this.m_cancelAlarmMode; }
            set { this.m_cancelAlarmMode = value; }
        }

        public TimeSpan TxTimeout {
            get { return this.m_txTimeout; }
            set { this.m_txTimeout = value; }
        }

        public RadioModeConfig RadioConfig {
            get { return this.m_radioConfig; }
        }

        public VolumeInfo Volume {
            get { return this.m_volume; }
        }

        #region ISerializable 成员

        /// <summary>
        /// Attributes are matched by name on read, so a new setting needs a matching name in
        /// Deserialize; the order here only shapes the XML.
        /// </summary>
        public override void Serialize(XmlElement node) {
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Version", C_VERSION);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_address);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_mode);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_cpSiteName);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CancelAlarmMode", m_cancelAlarmMode);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);

            // A data radio saves no audio, serial-port, timeout, radio-config or volume data; on
            // load those fields keep whatever values the object already has.
            if (false == m_isDataRadio) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Player", m_player);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Recorder", m_recorder);

                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseFrontMicrophone", m_useFrontMicrophone);

                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseSerialPort", m_useSerialPort);
                // Deserialize reads the port name only when UseSerialPort is true, matching this
                // condition.
                if (m_useSerialPort) {
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "SerialPortName", m_serialPortName);
                }
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseInitTransmit", m_useInitTransmit);
                // The cast drops any fraction; for example, a 90.7-second timeout is saved as 90.
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

                XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
                XmlElement zonesNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Zones");
                foreach (RadioZone zone in m_radioConfig.Zones) {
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
                foreach (long radioId in m_radioConfig.RadioGroups) {
                    XmlElement radioGroupNode = XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup");
                    XmlHelper.AppendAttribute(node.OwnerDocument, radioGroupNode, "RadioID", radioId);
                }
                // TransmitStartAlways is written as a child element, not an attribute, and is read
                // back by XmlHelper.TryGetBoolean with the current value as fallback.
                XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);

                XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
                m_volume.Serialize(volumeNode);
            }
        }

        public override void Deserialize(XmlElement node) {
            base.Deserialize(node);

            // Elements without a Version attribute count as version 0 and take the address
            // adjustment below.
            int version = Int32.Parse(XmlHelper.GetAttributeValue(node, "Version", "0"));
            m_address = IPAddress.Parse(XmlHelper.GetAttributeValue(node, "IPAddress"));
            if (version < 2) {
                // V1版本中的IP地址要大1, CDM代码的问题，与设备显示的IP地址差1
                Byte[] buffer = m_address.GetAddressBytes();
                buffer[3]++;
                m_address = new IPAddress(buffer);
            }

            // IPAddress, RadioID and IsDataRadio are parsed with no fallback value, unlike the
            // optional attributes guarded by HasAttribute.
            m_radioId = Int32.Parse(XmlHelper.GetAttributeValue(node, "RadioID"));

            // Optional attributes are guarded so that older elements without them keep the field
            // defaults, such as CancelAlarmMode true.
            if (node.HasAttribute("Mode")) {
                this.m_mode = (SystemTypes)Int32.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
            }

            this.m_cpSiteName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_cpSiteName);
            if (node.HasAttribute("CancelAlarmMode")) {
                m_cancelAlarmMode = bool.Parse(XmlHelper.GetAttributeValue(node, "CancelAlarmMode"));
            }
            m_isDataRadio = bool.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio"));
            if (false == m_isDataRadio) {
                m_player = XmlHelper.GetAttributeValue(node, "Player");
                m_recorder = XmlHelper.GetAttributeValue(node, "Recorder");

                if (node.HasAttribute("UseFrontMicrophone")) {
                    m_useFrontMicrophone = bool.Parse(XmlHelper.GetAttributeValue(node, "UseFrontMicrophone"));
                }

                if (node.HasAttribute("UseSerialPort")) {
                    m_useSerialPort = bool.Parse(XmlHelper.GetAttributeValue(node, "UseSerialPort"));
                }
                // Uses the UseSerialPort value just loaded, or the previous value if the attribute
                // was absent.
                if (m_useSerialPort) {
                    m_serialPortName = XmlHelper.GetAttributeValue(node, "SerialPortName");
                }
                if (node.HasAttribute("UseInitTransmit")) {
                    m_useInitTransmit = bool.Parse(XmlHelper.GetAttributeValue(node, "UseInitTransmit"));
                }

                // The fallback is the current timeout in seconds (60 by default), so a missing
                // TXTimeout leaves the value unchanged.
                m_txTimeout = new TimeSpan(0, 0, Int32.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));

                // Without a RadioConfig element the existing zones and radio groups stay as they
                // were; with one, both lists are cleared and rebuilt from the XML.
                XmlElement radioConfigNode = node.SelectSingleNode("RadioConfig") as XmlElement;
                if (null != radioConfigNode) {
                    m_radioConfig.Zones.Clear();
                    XmlElement zonesNode = radioConfigNode.SelectSingleNode("Zones") as XmlElement;
                    if (zonesNode != null) {
                        foreach (XmlElement zoneNode in zonesNode.SelectNodes("Zone")) {
                            // ZoneID must parse as an int. A Zone element with no Channels child
                            // becomes a zone with no channels.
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
                            m_radioConfig.Zones.Add(radioZone);
                        }
                    }

                    m_radioConfig.RadioGroups.Clear();
                    XmlElement radioGroupsNode = radioConfigNode.SelectSingleNode("RadioGroups") as XmlElement;
                    if (null != radioGroupsNode) {
                        foreach (XmlElement radioGroupNode in radioGroupsNode.SelectNodes("RadioGroup")) {
                            m_radioConfig.RadioGroups.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
                        }
                    }
                    m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
                }

                // Volume reads its own child element; when that element is missing, the current
                // volume settings remain.
                XmlElement volumeNode = node.SelectSingleNode("Volume") as XmlElement;
                if (null != volumeNode) {
                    m_volume.Deserialize(volumeNode);
                }
            }
        }

        #endregion
    }
}
