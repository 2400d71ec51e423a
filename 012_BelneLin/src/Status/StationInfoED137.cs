/*
 * Keeps the settings of one station of the ED137 service type and moves them to and from XML: the
 * local interface and port, a control port, Rx and Tx host addresses, a user name, a transmit
 * timeout, a zone and channel layout, and volume. Serialize writes the base-class data first and
 * then this class's attributes and child elements. Deserialize reads them back in the same order,
 * using each field's current value as the default when an attribute is absent. The SeparateRxTx
 * flag picks one of two attribute layouts for the host addresses, and both methods must agree on
 * it. MergeRuntime pulls volume and radio-config runtime state from another station of the same
 * type. GetUsedPorts reports the local UDP port this station takes.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;
using BelneLin.Properties;

namespace BelneLin.Status
{
    public class StationInfoED137 : StationInfoCommon
    {
        #region FIELDS

        #region STATION

        private string m_localInterface = String.Empty;
        /// <summary>
        /// Zero means no local port, and in that case GetUsedPorts reports nothing.
        /// </summary>
        private int m_localPort = 0;
        private int m_controlPort = 3008;
        /// <summary>
        /// Defaults to the split layout, so a node without a SeparateRxTx attribute is read with
        /// the RxHostName/TxHostName attribute names.
        /// </summary>
        private bool m_separateRxTx = true;

        /// <summary>
        /// In combined mode this is the only host address stored, and Deserialize copies it into
        /// the Tx fields.
        /// </summary>
        private string m_rxHostName = String.Empty;
        private int m_rxHostPort = 5060;
        private string m_txHostName = String.Empty;     // оставлено для совместимости с d8k, которая может выбирать разделенный режим Tx/Rx
        private int m_txHostPort = 5060;                // в остальных случаях идентично Rx адресу

        /// <summary>
        /// Value used when the XML has no RadioUserName attribute.
        /// </summary>
        private string m_radioUserName = "900";

        /// <summary>
        /// Sixty seconds by default; it is written to XML as whole seconds.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);

        /// <summary>
        /// Created once in the constructor and never replaced; Deserialize clears its Zones and
        /// refills them in place, so references held by callers stay valid.
        /// </summary>
        private RadioModeConfig m_radioConfig;

        /// <summary>
        /// Created inline and then updated in place by Deserialize and MergeRuntime.
        /// </summary>
        private VolumeInfo m_volume = new VolumeInfo();

        #endregion STATION

        #endregion FIELDS

        #region PROPERTIES

        public string LocalInterface
        {
            get { return m_localInterface; }
            set { m_localInterface = value; }
        }

        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        public int ControlPort
        {
            get { return m_controlPort; }
            set { m_controlPort = value; }
        }

        public bool SeparateRxTx
        {
            get { return m_separateRxTx; }
            set { m_separateRxTx = value; }
        }

        public string RxHostName
        {
            get { return m_rxHostName; }
            set { m_rxHostName = value; }
        }

        public int RxHostPort
        {
            get { return m_rxHostPort; }
            set { m_rxHostPort = value; }
        }

        public string TxHostName
        {
            get { return m_txHostName; }
            set { m_txHostName = value; }
        }

        public int TxHostPort
        {
            get { return m_txHostPort; }
            set { m_txHostPort = value; }
        }

        public string RadioUserName
        {
            get { return m_radioUserName; }
            set { m_radioUserName = value; }
        }

        // таймаут только для радиостанции
        public TimeSpan TxTimeout
        {
            get
            { return m_txTimeout; }
            // A nonzero value under 15 seconds is raised to 15 and zero is kept: 5 s becomes 15 s,
            // 0 stays 0, 20 s stays 20 s. Deserialize writes the field directly, so this clamp
            // applies only to values set through the property.
            set
            {
                m_txTimeout = (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15.0) ? new TimeSpan(0, 0, 15) : value;
            }
        }

        /// <summary>
        /// Read-only reference; callers change the zones inside it rather than swapping the object.
        /// </summary>
        public RadioModeConfig RadioConfig
        {
            get { return m_radioConfig; }
        }

        public VolumeInfo Volume
        {
            get { return m_volume; }
        }
        #endregion PROPERTIES

        #region METHODS

        public StationInfoED137()
        {
            m_radioConfig = new RadioModeConfig();
        }

        /// <summary>
        /// Lazy iterator that yields at most one UDP entry, and only when the station is Used and
        /// LocalPort is nonzero. The label is the service-type resource string followed by the name
        /// in single quotes; for a name of North that is the resource text plus " 'North'".
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (this.Used && this.LocalPort != 0)
                yield return new UsedPortInfo(this.LocalPort, 1, ProtocolType.Udp, this.LocalInterface, (Resources.ServiceType_ED137 + " '" + this.Name) + "'", UsedPortInfo.PortShareModes.None);
        }

        public override void Serialize(XmlElement node)
        {
            // The base attributes go first, and Deserialize reads them back in that same order.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "LocalInterface", m_localInterface);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "LocalPort", m_localPort);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "ControlPort", m_controlPort);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RadioUserName", m_radioUserName);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "SeparateRxTx", m_separateRxTx);
            // In combined mode only the Rx values are written, under the RxTx names, and the Tx
            // fields are not stored at all.
            if (m_separateRxTx)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RxHostName", m_rxHostName);
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RxHostPort", m_rxHostPort);
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "TxHostName", m_txHostName);
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "TxHostPort", m_txHostPort);
            }
            else
            {
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RxTxHostName", m_rxHostName);
                XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RxTxHostPort", m_rxHostPort);
            }

            // The timeout is truncated to whole seconds, so 90.7 s is saved as 90.
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

            // Builds the nesting RadioConfig/Zones/Zone/Channels/Channel, which Deserialize reads
            // back by the same element names.
            XmlElement nodeDescatstConfig = XmlHelper.AppendElement(node.OwnerDocument!, node, "RadioConfig");
            XmlElement nodeZones = XmlHelper.AppendElement(node.OwnerDocument!, nodeDescatstConfig, "Zones");
            foreach (RadioZone zone in m_radioConfig.Zones)
            {
                XmlElement nodeZone = XmlHelper.AppendElement(node.OwnerDocument!, nodeZones, "Zone");
                XmlHelper.AppendAttribute(node.OwnerDocument!, nodeZone, "ZoneID", zone.Id);
                XmlHelper.AppendAttribute(node.OwnerDocument!, nodeZone, "ZoneName", zone.Name);

                XmlElement nodeChannels = XmlHelper.AppendElement(node.OwnerDocument!, nodeZone, "Channels");
                foreach (RadioChannel chl in zone.Channels)
                {
                    XmlElement nodeChannel = XmlHelper.AppendElement(node.OwnerDocument!, nodeChannels, "Channel");
                    XmlHelper.AppendAttribute(node.OwnerDocument!, nodeChannel, "ChannelID", chl.ChannelId);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, nodeChannel, "ChannelName", chl.Name);
                    // Frequency is the unsigned value from the channel; Deserialize reads it back
                    // as a 64-bit signed integer.
                    XmlHelper.AppendAttribute(node.OwnerDocument!, nodeChannel, "Frequency", chl.Frequency);                    
                }
            }

            // Volume
            XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument!, node, "Volume");
            m_volume.Serialize(volumeNode);
        }

        public override void Deserialize(XmlElement node)
        {
            // The base fields load first; each read below falls back to the field's current value,
            // so absent attributes leave the constructor defaults or earlier settings in place.
            base.Deserialize(node);

            m_localInterface = XmlHelper.GetAttributeValue(node, "LocalInterface", m_localInterface);
            m_localPort = XmlHelper.TryGetAttributeInt(node, "LocalPort", m_localPort);

            m_controlPort = XmlHelper.TryGetAttributeInt(node, "ControlPort", m_controlPort);

            m_radioUserName = XmlHelper.GetAttributeValue(node, "RadioUserName", m_radioUserName);

            m_separateRxTx = XmlHelper.TryGetAttributeBoolean(node, "SeparateRxTx", m_separateRxTx);
            // The flag has to be read before the host attributes because it decides which
            // attribute names are looked up.
            if (m_separateRxTx)
            {
                m_rxHostName = XmlHelper.GetAttributeValue(node, "RxHostName", m_rxHostName);
                m_rxHostPort = XmlHelper.TryGetAttributeInt(node, "RxHostPort", m_rxHostPort);
                m_txHostName = XmlHelper.GetAttributeValue(node, "TxHostName", m_txHostName);
                m_txHostPort = XmlHelper.TryGetAttributeInt(node, "TxHostPort", m_txHostPort);
            }
            else
            {
                m_rxHostName = XmlHelper.GetAttributeValue(node, "RxTxHostName", m_rxHostName);
                m_rxHostPort = XmlHelper.TryGetAttributeInt(node, "RxTxHostPort", m_rxHostPort);
                // Combined mode mirrors Rx into Tx, so after loading both pairs are always equal.
                m_txHostName = m_rxHostName;
                m_txHostPort = m_rxHostPort;
            }

            // Assigns the field directly, so a stored value under 15 seconds is loaded without the
            // property's clamp.
            m_txTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "TXTimeout", (int)m_txTimeout.TotalSeconds));

            XmlElement nodeDescatstConfig = node.SelectSingleNode("RadioConfig") as XmlElement;
            if (nodeDescatstConfig != null)
            {
                // Zones are cleared only when a RadioConfig element exists; without one, the zones
                // already held are kept.
                m_radioConfig.Zones.Clear();

                XmlElement nodeZones = nodeDescatstConfig.SelectSingleNode("Zones") as XmlElement;
                if (nodeZones != null)
                {
                    var enableZones = nodeZones.SelectNodes("Zone");
                    foreach (XmlElement nodeZone in enableZones)
                    {
                        // int.Parse throws if ZoneID is not an integer, which aborts the load
                        // after Zones has already been cleared.
                        RadioZone zone = new RadioZone(int.Parse(XmlHelper.GetAttributeValue(nodeZone, "ZoneID")), XmlHelper.GetAttributeValue(nodeZone, "ZoneName"));

                        XmlElement nodeChannels = nodeZone.SelectSingleNode("Channels") as XmlElement;
                        if (nodeChannels != null)
                        {
                            // The channel number passed to the constructor is its 1-based position
                            // within this zone: the first Channel element gets 1 and the third
                            // gets 3. It does not come from the XML.
                            int index = 0;
                            var enableChannels = nodeChannels.SelectNodes("Channel");
                            foreach (XmlElement nodeChannel in enableChannels)
                            {
                                RadioChannel chl = new RadioChannel(++index, XmlHelper.GetAttributeValue(nodeChannel, "ChannelName"),0);
                                chl.ChannelId = XmlHelper.GetAttributeValue(nodeChannel, "ChannelID");
                                
                                // A negative stored value wraps on the cast to ulong; for example,
                                // -1 becomes 18446744073709551615.
                                chl.Frequency = (ulong)XmlHelper.TryGetAttributeInt64(nodeChannel, "Frequency", 0);
                                zone.Channels.Add(chl);
                            }
                        }

                        // Each zone is added only after all of its channels are filled in.
                        m_radioConfig.Zones.Add(zone);
                    }
                }
            }

            // Volume
            if (node.SelectSingleNode("Volume") is XmlElement volumeNode)
            {
                // Volume is loaded only when the element is present; otherwise the current volume
                // is kept.
                m_volume.Deserialize(volumeNode);
            }
        }

        /// <summary>
        /// After the base merge, a source of a different type is ignored. Otherwise volume and
        /// radio config take their runtime state from the source, and the configuration fields of
        /// this station are left alone.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            StationInfoED137 station = source as StationInfoED137;
            if (station == null) return;
            m_volume.Update(station.Volume);            
            m_radioConfig.MergeRuntime(station.m_radioConfig);
        }
        #endregion METHODS
    }
}
