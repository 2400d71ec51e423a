/*
 * Holds the network and radio settings of a remote MOTOTRBO station and writes them to and reads
 * them from XML, on top of the common fields that the base class handles. Serialize and
 * Deserialize mirror each other. Each calls the base first and then handles the shared attributes.
 * Only when IsDataRadio is false do they also handle the voice ports, the RTP flag, the transmit
 * timeout, the RadioConfig tree of zones, channels and groups, and the Volume element. RadioConfig
 * and Volume are created with the object and have no setters, so Deserialize refills those same
 * instances in place.
 */
using System;
using System.Xml;

namespace BelneLin.Status
{
    /// <summary>
    /// Описывает состояние удалённой станции MOTOTRBO
    /// </summary>	
    public class StationInfoMototrboRemote : StationInfoCommon
    {
        /// <summary>
        /// Persisted under the attribute name IPAddress rather than HostName.
        /// </summary>
        private string m_hostName = "192.168.0.100";
        private int m_port = 8002;
        private int m_localPort;
        /// <summary>
        /// Both voice ports are written and read only for non-data radios; for a data radio they
        /// keep whatever value they already hold.
        /// </summary>
        private int m_voicePort = 4000;
        private int m_localVoicePort = 4000;
        /// <summary>
        /// Deserialize reads RadioID through the overload without a default, unlike Port and
        /// LocalPort, so this initial value is never offered as a fallback.
        /// </summary>
        private int m_radioId = 16448250;
        private bool m_voiceOverRtp;
        /// <summary>
        /// Decides which half of the settings is persisted: when true, the voice attributes,
        /// RadioConfig and Volume are left out of the XML and left untouched on load.
        /// </summary>
        private bool m_isDataRadio;
        private string m_cpSiteName = string.Empty;
        /// <summary>
        /// Starts as StationMode.Single (0) and keeps its current value when the Mode attribute is
        /// absent.
        /// </summary>
        private StationMode m_mode;
        private bool m_cancelAlarmMode = true;
        /// <summary>
        /// Sixty seconds, stored in XML as a whole number of seconds.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        /// <summary>
        /// No setter is exposed, so callers change this one instance's contents, and Deserialize
        /// clears and refills its zones and groups rather than replacing it.
        /// </summary>
        private RadioModeConfig m_radioConfig = new RadioModeConfig();
        /// <summary>
        /// Filled in place by its own Deserialize when a Volume element is present.
        /// </summary>
        private VolumeInfo m_volume = new VolumeInfo();

        public StationInfoMototrboRemote()
        {
        }

        #region Public methods

        /// <summary>
        /// Значение сетевого адреса станции
        /// </summary>
        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        /// <summary>
        /// Значение сетевого порта сервера
        /// </summary>
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Значение локального порта станции
        /// </summary>
        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        /// <summary>
        /// Значение сетевого порта голосового сервера
        /// </summary>
        public int VoicePort
        {
            get { return m_voicePort; }
            set { m_voicePort = value; }
        }

        /// <summary>
        /// Значение локального порта станции для обработки трафика
        /// </summary>
        public int LocalVoicePort
        {
            // Persisted under VoiceLocalPort, with the words in a different order from the
            // property name.
            get { return m_localVoicePort; }
            set { m_localVoicePort = value; }
        }

        /// <summary>
        /// Значение ID радиостанции
        /// </summary>
        public int RadioID
        {
            get { return m_radioId; }
            set { m_radioId = value; }
        }

        /// <summary>
        /// Saved as VoiceOverRTP and only for non-data radios.
        /// </summary>
        public bool VoiceOverRtp
        {
            get { return m_voiceOverRtp; }
            set { m_voiceOverRtp = value; }
        }

        /// <summary>
        /// Read on load without a default, unlike most other attributes.
        /// </summary>
        public bool IsDataRadio
        {
            get { return m_isDataRadio; }
            set { m_isDataRadio = value; }
        }

        /// <summary>
        /// Режим работы станции
        /// </summary>
        public StationMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        public string CPSiteName
        {
            get { return m_cpSiteName; }
            set { m_cpSiteName = value; }
        }

        public bool CancelAlarmMode
        {
            get { return m_cancelAlarmMode; }
            set { m_cancelAlarmMode = value; }
        }

        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            set { m_txTimeout = value; }
        }

        public RadioModeConfig RadioConfig
        {
            get { return m_radioConfig; }
        }

        public VolumeInfo Volume
        {
            get { return m_volume; }
        }

        #endregion

        #region ISerializableObject Members

        /// <summary>
        /// The flat settings become attributes of node. The structured ones become child elements:
        /// RadioConfig holds Zones/Zone/Channels/Channel, RadioGroups/RadioGroup and four value
        /// elements, and Volume is a sibling of RadioConfig directly under node.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            // store comon params
            base.Serialize(node);

            // store custom params
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_mode);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_cpSiteName);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "CancelAlarmMode", m_cancelAlarmMode);
            BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);
            // For a data radio nothing after this point is written, so the saved XML carries no
            // voice ports, RadioConfig or Volume.
            if (!m_isDataRadio)
            {
                BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoicePort", m_voicePort);
                BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceLocalPort", m_localVoicePort);
                BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceOverRTP", m_voiceOverRtp);
                // The cast drops fractions, so a timeout of 90.7 seconds is stored as 90.
                BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

                XmlElement radioConfigElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");

                XmlElement zonesElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "Zones");
                // Zones and channels are written in collection order, each with its numeric id and
                // name as attributes.
                foreach (RadioZone zone in m_radioConfig.Zones)
                {
                    XmlElement zoneElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, zonesElement, "Zone");
                    BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, zoneElement, "ZoneID", zone.Id);
                    BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, zoneElement, "ZoneName", zone.Name);
                    XmlElement channelsElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, zoneElement, "Channels");
                    foreach (RadioChannel channel in zone.Channels)
                    {
                        XmlElement channelElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, channelsElement, "Channel");
                        BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, channelElement, "ChannelID", channel.Id);
                        BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, channelElement, "ChannelName", channel.Name);
                    }
                }

                XmlElement radioGroupsElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "RadioGroups");
                // Each group id becomes its own RadioGroup element with the id in a RadioID
                // attribute.
                foreach (int id in m_radioConfig.RadioGroups)
                {
                    XmlElement radioIdElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioGroupsElement, "RadioGroup");
                    BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, radioIdElement, "RadioID", id);
                }

                BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "PrivateCallMasterId", m_radioConfig.PrivateCallMasterId);
                BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "DataSendMasterId", m_radioConfig.DataSendMasterId);
                BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
                // The enum is narrowed to byte and then widened to int, so its number, not its
                // name, is written; Deserialize reverses this.
                BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, radioConfigElement, "AnalogSignalingSystem", (int)(byte)m_radioConfig.AnalogSignalingSystem);

                XmlElement volumeElement = BelneLin.Common.XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
                m_volume.Serialize(volumeElement);
            }
        }

        /// <summary>
        /// Attributes that are read with a fallback keep the current field value when missing. The
        /// int.Parse and bool.Parse calls throw on text they cannot parse.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            // load common params
            base.Deserialize(node);

            // load custom params
            m_hostName = BelneLin.Common.XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
            // The current port is passed as text for the fallback, so a missing Port leaves m_port
            // as it was, for example 8002 on a fresh object.
            m_port = int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
            m_localPort = int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
            m_radioId = int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "RadioID"));

            // Checked before reading, so a missing Mode keeps the current mode instead of failing
            // in int.Parse.
            if (node.HasAttribute("Mode"))
            {
                m_mode = (StationMode)int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "Mode"));
            }
            m_cpSiteName = BelneLin.Common.XmlHelper.GetAttributeValue(node, "CPSiteName", m_cpSiteName);
            // The same guard keeps the default of true when CancelAlarmMode is absent.
            if (node.HasAttribute("CancelAlarmMode"))
            {
                m_cancelAlarmMode = bool.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "CancelAlarmMode"));
            }

			m_isDataRadio = bool.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "IsDataRadio"));
			// When the saved node describes a data radio, every voice-related field below keeps
			// its existing value.
			if (!m_isDataRadio)
			{
                m_voicePort = int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "VoicePort", m_voicePort.ToString()));
                m_localVoicePort = int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "VoiceLocalPort", m_localVoicePort.ToString()));
                m_voiceOverRtp = bool.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "VoiceOverRTP", m_voiceOverRtp.ToString()));
                // The attribute is read as whole seconds, so "45" gives a 45-second timeout; a
                // missing attribute falls back to the current timeout in seconds.
                m_txTimeout = new TimeSpan(0, 0, int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));

                // SelectSingleNode with a bare name matches only a direct child. Without
                // RadioConfig, the zones, groups, master ids and signaling setting stay as they
                // were.
                XmlElement radioConfigElement = node.SelectSingleNode("RadioConfig") as XmlElement;
                if (radioConfigElement != null)
                {
                    // Cleared before loading so repeated loads do not pile up zones. This happens
                    // even when no Zones element follows, which leaves the list empty.
                    m_radioConfig.Zones.Clear();
                    XmlElement zonesElement = radioConfigElement.SelectSingleNode("Zones") as XmlElement;
                    if (zonesElement != null)
                    {
                        foreach (XmlElement zoneElement in zonesElement.SelectNodes("Zone"))
                        {
                            // Each zone gets all of its channels before it is added to Zones.
                            RadioZone zone = new RadioZone(int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(zoneElement, "ZoneID")), BelneLin.Common.XmlHelper.GetAttributeValue(zoneElement, "ZoneName"));
                            XmlElement channelsElement = zoneElement.SelectSingleNode("Channels") as XmlElement;
                            if (channelsElement != null)
                            {
                                foreach (XmlElement channelElement in channelsElement.SelectNodes("Channel"))
                                {
                                    RadioChannel channel = new RadioChannel(int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(channelElement, "ChannelID")), BelneLin.Common.XmlHelper.GetAttributeValue(channelElement, "ChannelName"));
                                    zone.Channels.Add(channel);
                                }
                            }
                            m_radioConfig.Zones.Add(zone);
                        }
                    }
                    // Groups are replaced the same way as zones: cleared first, then filled from
                    // the RadioGroup elements found.
                    m_radioConfig.RadioGroups.Clear();
                    XmlElement radioGroupsElement = radioConfigElement.SelectSingleNode("RadioGroups") as XmlElement;
                    if (radioGroupsElement != null)
                    {
                        foreach (XmlElement radioIdElement in radioGroupsElement.SelectNodes("RadioGroup"))
                        {
                            m_radioConfig.RadioGroups.Add(int.Parse(BelneLin.Common.XmlHelper.GetAttributeValue(radioIdElement, "RadioID")));
                        }
                    }
                    // Both master ids fall back to a fixed value, whereas TransmitStartAlways and
                    // AnalogSignalingSystem fall back to their current values.
                    m_radioConfig.PrivateCallMasterId = BelneLin.Common.XmlHelper.TryGetGuid(radioConfigElement, "PrivateCallMasterId", Guid.Empty);
                    m_radioConfig.DataSendMasterId = BelneLin.Common.XmlHelper.TryGetGuid(radioConfigElement, "DataSendMasterId", Guid.Empty);
                    m_radioConfig.TransmitStartAlways = BelneLin.Common.XmlHelper.TryGetBoolean(radioConfigElement, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
                    // Read as a number and narrowed to byte before becoming the enum, matching how
                    // Serialize writes it.
                    m_radioConfig.AnalogSignalingSystem = (Analog.AnalogSignalingSystems)(byte)BelneLin.Common.XmlHelper.TryGetInt(radioConfigElement, "AnalogSignalingSystem", (byte)m_radioConfig.AnalogSignalingSystem);
                }

                XmlElement volumeElement = node.SelectSingleNode("Volume") as XmlElement;
                // Without a Volume element the current volume settings are kept.
                if (volumeElement != null)
                {
                    m_volume.Deserialize(volumeElement);
                }
            }
        }

        #endregion
    }
}
