/*
 * Holds the configuration of a gateway station and saves it to and loads it from XML. The connect
 * gateway keeps system settings, a privacy block, an embedded data gateway, a notifier and a list
 * of voice gateways. Each voice gateway keeps an address, ports, audio paths and monitor limits,
 * and a primary one also owns reserve gateways of the same type. Deserialize uses each field's
 * current value as the default for a missing attribute. GetUsedPorts walks this tree and lists
 * local ports, labelled with the station name. MergeRuntime pairs voice gateways by Guid and
 * merges their audio path runtime state.
 */
using BelneLin.Common;
using BelneLin.Status.AudioPath;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace BelneLin.Status
{
    /// <summary>
    /// One voice gateway entry. A primary instance owns reserves, which are instances built with
    /// reserve set to true. A reserve saves and loads only Used, the address and the two ports.
    /// </summary>
    public class StationInfoMototrboVoiceGateway : StationInfoCommon
    {
        /// <summary>
        /// The parameterless form builds a primary instance, so Reserves starts as an empty list
        /// rather than null.
        /// </summary>
        public StationInfoMototrboVoiceGateway() : this(false)
        {
        }

        private System.Net.IPAddress m_address = System.Net.IPAddress.Parse("192.168.0.1");
        private int m_port = 56000;
        /// <summary>
        /// Zero means no local port is bound, and GetUsedPorts skips it.
        /// </summary>
        private int m_localPort = 0;
        private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();

        private bool m_allowMonitorPrivate = false;
        private bool m_allowMonitorPhone = false;
        /// <summary>
        /// The monitor radio ID bounds default to 1 through 0xFFFFFF (16777215). They are stored
        /// under the Monitor element, which only a primary gateway writes and reads.
        /// </summary>
        private int m_monitorRadioIdMin = 1;
        private int m_monitorRadioIdMax = (int)0xFFFFFF;

        private bool m_encrypted = false;
        private bool m_isReserve = false;
        /// <summary>
        /// Allocated only for a primary instance and left null on a reserve. Code that reads
        /// Reserves must know which kind of instance it holds.
        /// </summary>
        private List<StationInfoMototrboVoiceGateway> m_reserves;

        public StationInfoMototrboVoiceGateway(bool reserve)
        {
            m_isReserve = reserve;
            if (!reserve)
            {
                m_reserves = new List<StationInfoMototrboVoiceGateway>();
            }
        }

        public System.Net.IPAddress Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        /// <summary>
        /// Returns the live list, so callers edit it in place. Deserialize clears and refills it
        /// only when an AudioPaths element is present.
        /// </summary>
        public List<AudioPathInfo> AudioPaths
        {
            get { return m_audioPaths; }
        }

        public bool AllowMonitorPrivate
        {
            get { return m_allowMonitorPrivate; }
            set { m_allowMonitorPrivate = value; }
        }

        public bool AllowMonitorPhone
        {
            get { return m_allowMonitorPhone; }
            set { m_allowMonitorPhone = value; }
        }

        public int MonitorRadioIdMin
        {
            get { return m_monitorRadioIdMin; }
            set { m_monitorRadioIdMin = value; }
        }

        public int MonitorRadioIdMax
        {
            get { return m_monitorRadioIdMax; }
            set { m_monitorRadioIdMax = value; }
        }

        public bool Encrypted
        {
            get { return m_encrypted; }
            set { m_encrypted = value; }
        }

        public bool IsReserve
        {
            get { return m_isReserve; }
        }

        /// <summary>
        /// Null on reserve instances, because the constructor allocates the list only when reserve
        /// is false.
        /// </summary>
        public List<StationInfoMototrboVoiceGateway> Reserves
        {
            get { return m_reserves; }
        }

        /// <summary>
        /// Lazy iterator that yields nothing unless this gateway is Used. It yields the primary's
        /// local port, then the local port of each reserve that is Used and has a nonzero port. A
        /// reserve entry is described with the primary's Address plus the reserve label, not with
        /// the reserve's own address. Example: primary LocalPort 0, one used reserve on 5000, gives
        /// a single entry for 5000.
        /// </summary>
        public IEnumerable<BelneLin.Status.UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                if (LocalPort != 0)
                    yield return new BelneLin.Status.UsedPortInfo(LocalPort, 1, System.Net.Sockets.ProtocolType.Udp, string.Empty, string.Format("{0}", Address), BelneLin.Status.UsedPortInfo.PortShareModes.None);

                // Reserves is allocated only on primary instances, so this loop relies on being
                // reached through one.
                foreach (var item in Reserves)
                {
                    if (item.Used && item.LocalPort != 0)
                        yield return new BelneLin.Status.UsedPortInfo(item.LocalPort, 1, System.Net.Sockets.ProtocolType.Udp, string.Empty, string.Format("{0} {1}", Address, Properties.Resources.ServiceMode_Reserve), BelneLin.Status.UsedPortInfo.PortShareModes.None);
                }
            }
        }

        /// <summary>
        /// A primary writes all common attributes through the base class. A reserve writes only
        /// Used as a string. Both then write the address and the two ports, and only a primary adds
        /// the nested elements below.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            if (!IsReserve)
                base.Serialize(node);
            else
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used.ToString());

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_address);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);

            if (!IsReserve)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Encrypted", m_encrypted);

                // One AudioPath element per entry, in list order. PathType is written as its
                // integer value so Deserialize can cast it back.
                XmlElement audiopathsNode = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
                foreach (AudioPathInfo item in m_audioPaths)
                {
                    XmlElement audiopathNode = XmlHelper.AppendElement(audiopathsNode.OwnerDocument, audiopathsNode, "AudioPath");

                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "PathId", item.Id);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "Used", item.Used);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "AudioPathType", (int)item.PathType);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "AudioPathTarget", item.TargetId);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "AudioPathSiteId", item.SiteId);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "AudioPathSlotId", item.SlotId);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "AllowTerminateTransmit", item.AllowTerminateTransmit);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "TransmitStartAlways", item.TransmitStartAlways);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "EmergencyChannel", item.EmergencyChannel);
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, audiopathNode, "BroadcastMode", item.BroadcastMode);

                    // Privacy is always written with its Used flag. KeyId and the per-radio keys
                    // are written only when privacy is on. On load, KeyId then falls back to the
                    // AudioPathInfo default.
                    XmlElement privacyNode = XmlHelper.AppendElement(audiopathNode.OwnerDocument, audiopathNode, "Privacy");
                    XmlHelper.AppendAttribute(audiopathNode.OwnerDocument, privacyNode, "Used", item.PrivacyUsed.ToString());

                    if (item.PrivacyUsed)
                    {
                        XmlHelper.AppendAttribute(node.OwnerDocument, privacyNode, "KeyId", item.PrivacyKeyId);
                        if (item.PrivacyKeyIdByRadioId.Count > 0)
                        {
                            foreach (PrivacyRadioKeyInfo prki in item.PrivacyKeyIdByRadioId)
                            {
                                // One KeyIdByRadioId element per entry, each filled by
                                // PrivacyRadioKeyInfo.Serialize.
                                XmlElement keyIdByRadioIdNode = XmlHelper.AppendElement(node.OwnerDocument, privacyNode, "KeyIdByRadioId");
                                prki.Serialize(keyIdByRadioIdNode);
                            }
                        }
                    }

                    XmlElement volumeNode = XmlHelper.AppendElement(audiopathNode.OwnerDocument, audiopathNode, "Volume");
                    item.Volume.Serialize(volumeNode);
                }

                XmlElement monitorNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Monitor");
                XmlHelper.AppendAttribute(node.OwnerDocument, monitorNode, "AllowPrivate", m_allowMonitorPrivate);
                XmlHelper.AppendAttribute(node.OwnerDocument, monitorNode, "AllowPhone", m_allowMonitorPhone);
                XmlHelper.AppendAttribute(node.OwnerDocument, monitorNode, "RadioIdMin", m_monitorRadioIdMin);
                XmlHelper.AppendAttribute(node.OwnerDocument, monitorNode, "RadioIdMax", m_monitorRadioIdMax);

                // A primary always writes the Reserves element, even when it is empty. Each
                // reserve serializes recursively, and because its IsReserve is true it emits only
                // the short form.
                XmlElement reservesNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Reserves");
                foreach (var item in m_reserves)
                {
                    XmlElement reserveNode = XmlHelper.AppendElement(node.OwnerDocument, reservesNode, "Reserve");
                    item.Serialize(reserveNode);
                }
            }
        }

        /// <summary>
        /// Mirrors Serialize. Every attribute read falls back to the current field formatted as a
        /// string, so an absent attribute keeps the existing value. A present but malformed value
        /// makes the Parse call throw. A reserve reads only Used from the common attributes.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            if (!IsReserve)
                base.Deserialize(node);
            else
                this.Used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));

            // IPAddress.Parse requires a dotted or colon address string. The fallback is the
            // current address's own ToString, which parses back.
            m_address = System.Net.IPAddress.Parse(XmlHelper.GetAttributeValue(node, "IPAddress", m_address.ToString()));
            m_port = int.Parse(XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
            m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));

            if (!IsReserve)
            {
                m_encrypted = XmlHelper.TryGetAttributeBoolean(node, "Encrypted", m_encrypted);

                // Audio paths are replaced only when the element exists. Without it, the list
                // built so far is kept unchanged.
                XmlElement audiopathsNode = (XmlElement)node.SelectSingleNode("AudioPaths");
                if (audiopathsNode != null)
                {
                    m_audioPaths.Clear();

                    foreach (XmlElement item in audiopathsNode.SelectNodes("AudioPath"))
                    {
                        // A fresh AudioPathInfo supplies the default for each attribute that is
                        // missing from this element.
                        AudioPathInfo audioPathInfo = new AudioPathInfo();
                        audioPathInfo.Id = Guid.Parse(XmlHelper.GetAttributeValue(item, "PathId", audioPathInfo.Id.ToString()));
                        audioPathInfo.Used = bool.Parse(XmlHelper.GetAttributeValue(item, "Used", audioPathInfo.Used.ToString()));
                        // Stored as an integer and cast back without a range check, the reverse of
                        // the int cast in Serialize.
                        audioPathInfo.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(item, "AudioPathType", ((int)audioPathInfo.PathType).ToString()));
                        audioPathInfo.TargetId = uint.Parse(XmlHelper.GetAttributeValue(item, "AudioPathTarget", audioPathInfo.TargetId.ToString()));
                        audioPathInfo.SiteId = int.Parse(XmlHelper.GetAttributeValue(item, "AudioPathSiteId", audioPathInfo.SiteId.ToString()));
                        audioPathInfo.SlotId = byte.Parse(XmlHelper.GetAttributeValue(item, "AudioPathSlotId", audioPathInfo.SlotId.ToString()));
                        audioPathInfo.AllowTerminateTransmit = bool.Parse(XmlHelper.GetAttributeValue(item, "AllowTerminateTransmit", audioPathInfo.AllowTerminateTransmit.ToString()));
                        audioPathInfo.TransmitStartAlways = bool.Parse(XmlHelper.GetAttributeValue(item, "TransmitStartAlways", audioPathInfo.TransmitStartAlways.ToString()));
                        audioPathInfo.EmergencyChannel = bool.Parse(XmlHelper.GetAttributeValue(item, "EmergencyChannel", audioPathInfo.EmergencyChannel.ToString()));

                        audioPathInfo.BroadcastMode = bool.Parse(XmlHelper.GetAttributeValue(item, "BroadcastMode", audioPathInfo.BroadcastMode.ToString()));

                        XmlNode privacyNode = item.SelectSingleNode("Privacy");
                        if (privacyNode != null)
                        {
                            audioPathInfo.PrivacyUsed = bool.Parse(XmlHelper.GetAttributeValue(privacyNode, "Used", audioPathInfo.PrivacyUsed.ToString()));
                            // KeyId is read whether or not privacy is on, so a key ID present in
                            // the XML is kept even when Used is false.
                            audioPathInfo.PrivacyKeyId = int.Parse(XmlHelper.GetAttributeValue(privacyNode, "KeyId", audioPathInfo.PrivacyKeyId.ToString()));
                            if (audioPathInfo.PrivacyUsed)
                            {
                                audioPathInfo.PrivacyKeyId = int.Parse(XmlHelper.GetAttributeValue(privacyNode, "KeyId", audioPathInfo.PrivacyKeyId.ToString()));

                                // The per-radio key list is rebuilt from scratch. An entry whose
                                // PrivacyRadioKeyInfo constructor throws is dropped silently, and
                                // the remaining entries still load.
                                audioPathInfo.PrivacyKeyIdByRadioId.Clear();
                                foreach (XmlNode i in privacyNode.SelectNodes("KeyIdByRadioId"))
                                {
                                    if (i is XmlElement)
                                    {
                                        try { audioPathInfo.PrivacyKeyIdByRadioId.Add(new PrivacyRadioKeyInfo((XmlElement)i)); }
                                        catch { }
                                    }
                                }
                            }
                        }

                        // Volume is loaded only when its element exists. Otherwise the defaults
                        // from the AudioPathInfo constructor stand.
                        XmlElement volumeNode = item.SelectSingleNode("Volume") as XmlElement;
                        if (volumeNode != null)
                            audioPathInfo.Volume.Deserialize(volumeNode);

                        m_audioPaths.Add(audioPathInfo);
                    }
                }

                // Without a Monitor element, all four monitor settings keep their current values.
                XmlElement monitorNode = (XmlElement)node.SelectSingleNode("Monitor");
                if (monitorNode != null)
                {
                    m_allowMonitorPrivate = bool.Parse(XmlHelper.GetAttributeValue(monitorNode, "AllowPrivate", m_allowMonitorPrivate.ToString()));
                    m_allowMonitorPhone = bool.Parse(XmlHelper.GetAttributeValue(monitorNode, "AllowPhone", m_allowMonitorPhone.ToString()));
                    m_monitorRadioIdMin = int.Parse(XmlHelper.GetAttributeValue(monitorNode, "RadioIdMin", m_monitorRadioIdMin.ToString()));
                    m_monitorRadioIdMax = int.Parse(XmlHelper.GetAttributeValue(monitorNode, "RadioIdMax", m_monitorRadioIdMax.ToString()));
                }

                // Each Reserve element under Reserves becomes a reserve instance that loads the
                // short form recursively and is added to m_reserves.
                XmlElement reservesNode = node.SelectSingleNode("Reserves") as XmlElement;
                if (reservesNode != null)
                {
                    foreach (XmlNode item in reservesNode.SelectNodes("Reserve"))
                    {
                        if (item is XmlElement)
                        {
                            StationInfoMototrboVoiceGateway siggw = new StationInfoMototrboVoiceGateway(true);
                            siggw.Deserialize((XmlElement)item);
                            m_reserves.Add(siggw);
                        }
                    }
                }
                else
                {
                    // When no Reserves wrapper exists, a single Reserve element directly under the
                    // gateway node is also accepted and yields one reserve.
                    XmlElement reserveNode = node.SelectSingleNode("Reserve") as XmlElement;
                    if (reserveNode != null)
                    {
                        StationInfoMototrboVoiceGateway siggw = new StationInfoMototrboVoiceGateway(true);
                        siggw.Deserialize(reserveNode);
                        m_reserves.Add(siggw);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Top-level station that groups the system settings, privacy keys, a data gateway, a notifier
    /// and the voice gateways.
    /// </summary>
    public class StationInfoMototrboConnectGateway : StationInfoCommon
    {
        /// <summary>
        /// Written as ConfigVersion. Deserialize reads it into a local variable, defaulting to 0
        /// when the attribute is absent.
        /// </summary>
        private static int C_VERSION = 1;

        private ushort m_systemId;
        private int m_radioId = 64250;
        private SystemTypes m_systemType = SystemTypes.CapacityMax;
        private string m_systemName = string.Empty;
        private TimeSpan m_txTimeout = TimeSpan.FromSeconds(60d);
        private TimeSpan m_channelGrantTimeout = TimeSpan.FromSeconds(15d);

        private PrivacyInfo m_privacy = new PrivacyInfo();

        /// <summary>
        /// Both sub-stations start as Used with fixed ports. A missing XML element turns Used off
        /// again during Deserialize.
        /// </summary>
        private StationInfoMototrboDDMS m_notifier = new StationInfoMototrboDDMS() { Used = true, PortRemote = 50015, PortAuth = 0 };
        private StationInfoMototrboMNIS m_dataGateway = new StationInfoMototrboMNIS() { Used = true, Port = 55000 };

        private List<StationInfoMototrboVoiceGateway> m_voiceGateways = new List<StationInfoMototrboVoiceGateway>();

        /// <summary>
        /// The embedded data gateway and notifier are marked not Visible.
        /// </summary>
        public StationInfoMototrboConnectGateway()
        {
            m_dataGateway.Visible = false;
            m_notifier.Visible = false;
        }

        public int RadioID
        {
            get { return m_radioId; }
            set { m_radioId = value; }
        }

        public ushort SystemId
        {
            get { return m_systemId; }
            set { m_systemId = value; }
        }

        public SystemTypes SystemType
        {
            get { return m_systemType; }
            set { m_systemType = value; }
        }

        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        /// <summary>
        /// Zero passes through unchanged, and any nonzero value under 15 seconds, negatives
        /// included, is raised to 15. For example, 5 s becomes 15 s, 0 stays 0 and 20 s stays 20 s.
        /// Deserialize writes the field directly, so loaded values are not raised.
        /// </summary>
        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            set
            {
                if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15d)
                    m_txTimeout = new TimeSpan(0, 0, 15);
                else
                    m_txTimeout = value;
            }
        }

        public TimeSpan ChannelGrantTimeout
        {
            get { return m_channelGrantTimeout; }
            set { m_channelGrantTimeout = value; }
        }

        public PrivacyInfo Privacy
        {
            get { return m_privacy; }
        }

        public StationInfoMototrboDDMS Notifier
        {
            get { return m_notifier; }
        }

        public StationInfoMototrboMNIS DataGateway
        {
            get { return m_dataGateway; }
        }

        public List<StationInfoMototrboVoiceGateway> VoiceGateways
        {
            get { return m_voiceGateways; }
        }

        /// <summary>
        /// The base attributes are written first, then the version and the system settings. Both
        /// timeouts are written as whole seconds, truncated, so 15.9 s is stored as 15. The child
        /// elements Privacy, DataGateway, MobilityService and VoiceGateways follow.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
        
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
            
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SystemID", m_systemId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_systemType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ChannelGrantTimeout", (int)m_channelGrantTimeout.TotalSeconds);

            XmlElement privacyNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");
            // PrivacyInfo receives this station's Guid string, and Deserialize passes the same
            // string back when it loads.
            m_privacy.Serialize(privacyNode, this.Guid.ToString());

            XmlElement dataGatewayNode = XmlHelper.AppendElement(node.OwnerDocument, node, "DataGateway");
            m_dataGateway.Serialize(dataGatewayNode);

            XmlElement notifierNode = XmlHelper.AppendElement(node.OwnerDocument, node, "MobilityService");
            m_notifier.Serialize(notifierNode);

            XmlElement voiceGatewaysNode = XmlHelper.AppendElement(node.OwnerDocument, node, "VoiceGateways");
            foreach (var item in m_voiceGateways)
            {
                XmlElement voiceGatewayNode = XmlHelper.AppendElement(node.OwnerDocument, voiceGatewaysNode, "VoiceGateway");
                item.Serialize(voiceGatewayNode);
            }
        }

        /// <summary>
        /// Reads attributes with the current values as defaults, then loads Privacy before the
        /// voice gateways. The key lookup below needs the privacy keys to be loaded first.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            int version = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));

            m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
            
            m_systemId = ushort.Parse(XmlHelper.GetAttributeValue(node, "SystemID", m_systemId.ToString()));
            // Mode is read only when present, because this GetAttributeValue call has no default
            // to fall back on.
            if (node.HasAttribute("Mode"))
                m_systemType = (SystemTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
            m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
            // Assigns the field directly, so the 15-second minimum in the TxTimeout setter does
            // not apply here.
            m_txTimeout = TimeSpan.FromSeconds(int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));
            m_channelGrantTimeout = TimeSpan.FromSeconds(int.Parse(XmlHelper.GetAttributeValue(node, "ChannelGrantTimeout", ((int)m_channelGrantTimeout.TotalSeconds).ToString())));

            XmlElement privacyNode = node.SelectSingleNode("Privacy") as XmlElement;
            if (privacyNode != null)
            {
                m_privacy.Deserialize(privacyNode, this.Guid.ToString());
            }

            // With no DataGateway element, the data gateway is switched off rather than left at
            // its constructor default of Used. MobilityService below follows the same rule.
            XmlElement dataGatewayNode = node.SelectSingleNode("DataGateway") as XmlElement;
            if (dataGatewayNode != null)
            {
                m_dataGateway.Deserialize(dataGatewayNode);
            }
            else
            {
                m_dataGateway.Used = false;
            }

            XmlElement notifierNode = node.SelectSingleNode("MobilityService") as XmlElement;
            if (notifierNode != null)
            {
                m_notifier.Deserialize(notifierNode);
            }
            else
            {
                m_notifier.Used = false;
            }

            // Cleared first, so the loaded list fully replaces the old one and stays empty when
            // the element is missing.
            m_voiceGateways.Clear();
            XmlElement voiceGatewaysNode = node.SelectSingleNode("VoiceGateways") as XmlElement;
            if (voiceGatewaysNode != null)
            {
                foreach (var item in voiceGatewaysNode.SelectNodes("VoiceGateway"))
                {
                    if (item is XmlElement)
                    {
                        // The parameterless constructor makes a primary gateway, so its Reserves
                        // list can be filled from the XML.
                        StationInfoMototrboVoiceGateway voiceGateway = new StationInfoMototrboVoiceGateway();
                        voiceGateway.Deserialize((XmlElement)item);

                        // A nonzero key ID for which GetAlgId returns 0 is looked up by KeyId
                        // among the loaded privacy keys and replaced with that key's FullId, or 0
                        // if no key matches. Example: ID 7, GetAlgId gives 0, and a key with KeyId
                        // 7 exists, so the path stores that key's FullId.
                        foreach (var audioPath in voiceGateway.AudioPaths)
                        {
                            if(audioPath.PrivacyKeyId != 0 && PrivacyKeyInfo.GetAlgId(audioPath.PrivacyKeyId) == 0)
                            {
                                var keyInfo = m_privacy.PrivacyKeys.Find(k => k.KeyId == audioPath.PrivacyKeyId);
                                audioPath.PrivacyKeyId = keyInfo?.FullId ?? 0;
                            }
                        }


                        m_voiceGateways.Add(voiceGateway);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base merge first. When the source is the same type, each voice gateway here is
        /// paired with the source gateway that has the same Guid, and their audio path runtime
        /// state is merged. A gateway here with no match is left as is, source gateways with no
        /// counterpart are ignored, and reserves are not visited.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            if (source is StationInfoMototrboConnectGateway src)
            {
                foreach (var targetGw in m_voiceGateways)
                {
                    StationInfoMototrboVoiceGateway sourceGW = src.m_voiceGateways.Find(item => item.Guid.Equals(targetGw.Guid));
                    if(sourceGW != null)
                    {
                        MergeAudioPathRuntime(targetGw.AudioPaths, sourceGW.AudioPaths);
                    }
                }
            }
        }

        /// <summary>
        /// Lazy iterator that yields nothing when the station is unused. It relabels the data
        /// gateway ports, then the notifier ports, then the ports of each used voice gateway. Each
        /// description gets the service label and the station Name in quotes, and voice ports also
        /// get the voice label. Every entry is re-created with share mode None.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                if (m_dataGateway.Used)
                {
                    foreach (var item in m_dataGateway.GetUsedPorts())
                    {
                        yield return new UsedPortInfo(item.Port, item.Range, item.Protocol, item.LocalInterface, BelneLin.Properties.Resources.ServiceType_CapacityMax + " '" + Name + "' " + item.Description, UsedPortInfo.PortShareModes.None);
                    }
                }
                if (m_notifier.Used)
                {
                    foreach (var item in m_notifier.GetUsedPorts())
                    {
                        yield return new UsedPortInfo(item.Port, item.Range, item.Protocol, item.LocalInterface, BelneLin.Properties.Resources.ServiceType_CapacityMax + " '" + Name + "' " + item.Description, UsedPortInfo.PortShareModes.None);
                    }
                }
                foreach (var vg in VoiceGateways)
                {
                    if (vg.Used)
                    {
                        // vg.GetUsedPorts checks Used again on its own and adds any reserve ports
                        // after the gateway's own port.
                        foreach (var item in vg.GetUsedPorts())
                        {
                            yield return new UsedPortInfo(item.Port, item.Range, item.Protocol, item.LocalInterface, BelneLin.Properties.Resources.ServiceType_CapacityMax + " '" + Name + "' " + BelneLin.Properties.Resources.ServiceType_Voice + " " + item.Description, UsedPortInfo.PortShareModes.None);
                        }
                    }
                }
            }
        }
    }
}
