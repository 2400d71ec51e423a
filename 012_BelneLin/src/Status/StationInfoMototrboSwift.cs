/*
 * Holds the settings of one radio station of this kind and saves them to and loads them from XML
 * attributes and child elements. A station is either a primary, which owns a list of reserve
 * stations, or a reserve, which carries only its Used flag, address and ports. The reserve flag,
 * fixed in the constructor, decides which branches Serialize and Deserialize take, and those two
 * methods mirror each other's names and conditions. Voice, timing, radio zone, audio path and
 * volume settings are stored only for primaries that are not data radios. GetUsedPorts lists the
 * local UDP ports a primary and its reserves take, and MergeRuntime copies volume and radio
 * runtime state from another instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;
using BelneLin.Status.AudioPath;

namespace BelneLin.Status
{
    /// <summary>
    /// One station entry; a primary instance holds its reserves in Reserves, while a reserve
    /// instance has no list of its own and is only reached through its primary.
    /// </summary>
    public class StationInfoMototrboSwift : StationInfoCommon
    {
        /// <summary>
        /// Builds a primary station, so Reserves starts as an empty list rather than null.
        /// </summary>
        public StationInfoMototrboSwift()
            : this(false)
        {
        }

        #region Properties

        /// <summary>
        /// Saved under the attribute name "IPAddress", not under the property name.
        /// </summary>
        private string m_hostName = "192.168.0.100";

        private int m_port = 8002; // Default port

        private int m_voicePort = 4000; // Default port

        /// <summary>
        /// Saved as "VoiceLocalPort"; like VoicePort it is written and read only when the station
        /// is not a data radio.
        /// </summary>
        private int m_localVoicePort = 4000; // Default port

        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// A value of zero keeps this port out of GetUsedPorts.
        /// </summary>
        private int m_localPort;

        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        public int VoicePort
        {
            get { return m_voicePort; }
            set { m_voicePort = value; }
        }

        public int LocalVoicePort
        {
            get { return m_localVoicePort; }
            set { m_localVoicePort = value; }
        }

        private ushort m_audioCodecId;

        public ushort AudioCodecId
        {
            get { return m_audioCodecId; }
            set { m_audioCodecId = value; }
        }

        private int m_radioId = 64250;

        public int RadioID
        {
            get { return m_radioId; }
            set { m_radioId = value; }
        }

        private bool m_isDataRadio;

        public bool IsDataRadio
        {
            get { return m_isDataRadio; }
            set { m_isDataRadio = value; }
        }

        /// <summary>
        /// Saved as the integer "Mode" attribute; the value chooses whether audio paths and the
        /// site id are stored at all.
        /// </summary>
        private SystemTypes m_systemType;

        public SystemTypes SystemType
        {
            get { return m_systemType; }
            set { m_systemType = value; }
        }

        /// <summary>
        /// Saved under the attribute name "CPSiteName".
        /// </summary>
        private string m_systemName = String.Empty;
        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        /// <summary>
        /// Filled by Deserialize only for the trunked system types listed there; for any other type
        /// it ends up empty.
        /// </summary>
        private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();
        public List<AudioPathInfo> AudioPaths { get { return m_audioPaths; } }

        /// <summary>
        /// Stored on the AudioPaths element, and only when SystemType is LinkedCapacityPlus.
        /// </summary>
        private byte m_siteId = 0;
        public byte SiteId
        {
            get { return m_siteId; }
            set { m_siteId = value; }
        }

        private bool m_cancelAlarmMode = true;
        public bool CancelAlarmMode
        {
            get { return m_cancelAlarmMode; }
            set { m_cancelAlarmMode = value; }
        }

        private bool m_decodeEmergency = true;
        public bool DecodeEmergency
        {
            get { return m_decodeEmergency; }
            set { m_decodeEmergency = value; }
        }

        /// <summary>
        /// Defaults to 60 seconds; Serialize stores it as whole seconds, so a fractional part is
        /// lost.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            set
            {
                // Zero is kept as it is, and any other value under 15 seconds is raised to 15, so
                // 5 s becomes 15 s while 30 s stays 30 s. Deserialize writes the field directly
                // and does not go through this check.
                if (value != TimeSpan.Zero && value.TotalSeconds < 15) // Values less than 15 seconds not allowed
                    m_txTimeout = new TimeSpan(0, 0, 15);
                else
                    m_txTimeout = value;
            }
        }

        /// <summary>
        /// Stored in whole milliseconds; a value above zero is also what makes the roger beep
        /// settings get saved and loaded.
        /// </summary>
        private TimeSpan m_microphoneDelayTime = TimeSpan.Zero;
        public TimeSpan MicrophoneDelayTime
        {
            get { return m_microphoneDelayTime; }
            set { m_microphoneDelayTime = value; }
        }

        private bool m_useRogerTone;
        public bool UseRogerTone
        {
            get { return m_useRogerTone; }
            set { m_useRogerTone = value; }
        }

        /// <summary>
        /// Saved as "RogerBeepTone" only when the microphone delay is above zero and UseRogerTone
        /// is set.
        /// </summary>
        private string m_rogerTone = string.Empty;
        public string RogerTone
        {
            get { return m_rogerTone; }
            set { m_rogerTone = value; }
        }

        /// <summary>
        /// Stored in whole milliseconds as "RXDelay"; a missing attribute loads as zero, not as the
        /// current value.
        /// </summary>
        private TimeSpan m_receiveDelay = TimeSpan.Zero;
        public TimeSpan ReceiveDelay
        {
            get { return m_receiveDelay; }
            set { m_receiveDelay = value; }
        }

        public enum PttModes : int
        {
            KeyUp = 0,
            PuInput = 1
        }

        /// <summary>
        /// Still written and read as the integer "PttMode" attribute even though the property is
        /// marked obsolete.
        /// </summary>
        private PttModes m_pttMode = PttModes.KeyUp;
        [Obsolete]
        public PttModes PttMode
        {
            get { return m_pttMode; }
            set { m_pttMode = value; }
        }

        /// <summary>
        /// Owned by this instance and only exposed read-only; Deserialize refills it and
        /// MergeRuntime updates it in place, so the object itself is never replaced.
        /// </summary>
        private RadioModeConfig m_radioConfig = new RadioModeConfig();
        public RadioModeConfig RadioConfig { get { return m_radioConfig; } }

        private VolumeInfo m_volume = new VolumeInfo();
        public VolumeInfo Volume { get { return m_volume; } }

        /// <summary>
        /// Fixed by the constructor; it switches Serialize and Deserialize to the short reserve
        /// layout.
        /// </summary>
        private bool m_isReserve;
        public bool IsReserve { get { return m_isReserve; } }

        /// <summary>
        /// Null on reserve instances, since only primaries create the list.
        /// </summary>
        private List<StationInfoMototrboSwift> m_reserves;
        public List<StationInfoMototrboSwift> Reserves { get { return m_reserves; } }

        #endregion Properties

        /// <summary>
        /// Only a primary gets a reserve list, so reserves cannot themselves own reserves.
        /// </summary>
        public StationInfoMototrboSwift(bool reserve)
        {
            m_isReserve = reserve;
            if (!reserve)
                m_reserves = new List<StationInfoMototrboSwift>();
        }

        /// <summary>
        /// Runs lazily as an iterator, so nothing is computed until the result is enumerated. An
        /// unused station yields nothing, and each entry is one UDP port with no sharing and a
        /// description built from resource strings and the station Name.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                if (LocalPort != 0)
                    yield return new UsedPortInfo(LocalPort, 1, ProtocolType.Udp, string.Empty,
                        BelneLin.Properties.Resources.ServiceType_Swift + " '" + Name + "'",
                        UsedPortInfo.PortShareModes.None);

                // A data radio carries no voice, so its voice port is never reported even if set.
                if (!IsDataRadio && LocalVoicePort != 0)
                    yield return new UsedPortInfo(LocalVoicePort, 1, ProtocolType.Udp, string.Empty,
                        BelneLin.Properties.Resources.ServiceType_Swift + " '" + Name + "' "
                        + BelneLin.Properties.Resources.ServiceType_Voice,
                        UsedPortInfo.PortShareModes.None);

                // A reserve is labelled with its primary's Name and counts only when it is itself
                // Used and has a nonzero local port; reserve voice ports are not reported.
                foreach (StationInfoMototrboSwift reserve in Reserves)
                    if (reserve.Used && reserve.LocalPort != 0)
                        yield return new UsedPortInfo(reserve.LocalPort, 1, ProtocolType.Udp, string.Empty,
                            BelneLin.Properties.Resources.ServiceType_Swift + " '" + Name + "' "
                            + BelneLin.Properties.Resources.ServiceMode_Reserve,
                            UsedPortInfo.PortShareModes.None);
            }
        }

        #region IXmlSerialized

        /// <summary>
        /// Appends attributes and child elements to the given node. A primary writes the base
        /// fields, its radio settings, optional voice and radio config blocks and a Reserves list;
        /// a reserve writes only Used, address and ports.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            // A reserve writes just its Used flag instead of the full base set of fields.
            if (IsReserve)
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used.ToString());
            else
                base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);

            // Everything from here on belongs to primaries only, which keeps the nested reserve
            // elements short.
            if (!IsReserve)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);

                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_systemType);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "CancelAlarmMode", m_cancelAlarmMode);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "DecodeEmergency", m_decodeEmergency);

                // IsDataRadio is always written for a primary because Deserialize parses it with
                // no fallback value.
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);
                if (!m_isDataRadio)
                {
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoicePort", m_voicePort);
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceLocalPort", m_localVoicePort);
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "AudioCodecId", m_audioCodecId);

                    // Truncated to whole seconds, so 15.7 s is saved as 15.
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds);
                    // The roger beep settings are saved only when the delay is at least one
                    // millisecond, and the tone text only when the beep is on; Deserialize checks
                    // the same conditions.
                    if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
                    {
                        XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseRogerBeep", m_useRogerTone);
                        if (m_useRogerTone)
                            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RogerBeepTone", m_rogerTone);
                    }

                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "RXDelay", (int)m_receiveDelay.TotalMilliseconds);

                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "PttMode", (int)m_pttMode);

                    // Zones, radio groups and the signaling choice are nested under one
                    // RadioConfig element.
                    XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");

                    {
                        // Each zone becomes a Zone element holding a Channels element with one
                        // Channel element per channel.
                        XmlElement zonesNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Zones");
                        foreach (var zone in m_radioConfig.Zones)
                        {
                            XmlElement zoneNode = XmlHelper.AppendElement(node.OwnerDocument, zonesNode, "Zone");
                            XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneID", zone.Id);
                            XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneName", zone.Name);
                            {
                                XmlElement channelsNode = XmlHelper.AppendElement(node.OwnerDocument, zoneNode, "Channels");
                                foreach (var channel in zone.Channels)
                                {
                                    XmlElement channelNode = XmlHelper.AppendElement(node.OwnerDocument, channelsNode, "Channel");
                                    XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelID", channel.Id);
                                    XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelName", channel.Name);
                                    XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "DefaultRadioGroup", channel.DefaultRadioGroupId);
                                    XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "Frequency", channel.Frequency);
                                }
                            }
                        }
                    }

                    {
                        // Each radio group id is written as the RadioID attribute of its own
                        // RadioGroup element.
                        XmlElement radioGroupsNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "RadioGroups");
                        foreach (var radioGroup in m_radioConfig.RadioGroups)
                        {
                            XmlElement radioGroupNode = XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup");
                            XmlHelper.AppendAttribute(node.OwnerDocument, radioGroupNode, "RadioID", radioGroup);
                        }
                    }

                    XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);

                    // Written as the byte value of the enum, widened to int.
                    XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "AnalogSignalingSystem", (int)(byte)m_radioConfig.AnalogSignalingSystem);
                    // Only the sub-configuration of the selected signaling system is written; the
                    // other two are left out of the XML.
                    if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.SelectV)
                    {
                        XmlElement select5Node = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Select5");
                        RadioConfig.Select5Config.Serialize(select5Node);
                    }
                    if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.QuickCall1)
                    {
                        XmlElement quickCall1Node = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "QuickCall1");
                        RadioConfig.QuickCall1Config.Serialize(quickCall1Node);
                    }
                    if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.QuickCall2)
                    {
                        XmlElement quickCall2Node = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "QuickCall2");
                        RadioConfig.QuickCall2Config.Serialize(quickCall2Node);
                    }

                    // Audio paths are stored only for these five trunked types; Deserialize uses
                    // the same list, so both must be changed together.
                    if (m_systemType == SystemTypes.CapacityPlus
                        || m_systemType == SystemTypes.ConnectPlus
                        || m_systemType == SystemTypes.LinkedCapacityPlus
                        || m_systemType == SystemTypes.CapacityMax
                        || m_systemType == SystemTypes.TrunkGeneric)
                    {
                        XmlElement audioPathsNode = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");

                        // The site id is kept only for LinkedCapacityPlus and sits on the
                        // AudioPaths element, not on each path.
                        if (m_systemType == SystemTypes.LinkedCapacityPlus)
                            XmlHelper.AppendAttribute(audioPathsNode.OwnerDocument, audioPathsNode, "SiteId", m_siteId);

                        foreach (AudioPathInfo info in m_audioPaths)
                        {
                            XmlElement audioPathNode = XmlHelper.AppendElement(audioPathsNode.OwnerDocument, audioPathsNode, "AudioPath");
                            XmlHelper.AppendAttribute(audioPathNode.OwnerDocument, audioPathNode, "PathId", info.Id);
                            XmlHelper.AppendAttribute(audioPathNode.OwnerDocument, audioPathNode, "Used", info.Used);
                            XmlHelper.AppendAttribute(audioPathNode.OwnerDocument, audioPathNode, "AudioPathType", (int)info.PathType);
                            // The target is written through an int cast; a value above
                            // int.MaxValue comes out negative and is turned back by the unchecked
                            // conversion in Deserialize.
                            XmlHelper.AppendAttribute(audioPathNode.OwnerDocument, audioPathNode, "AudioPathTarget", (int)info.TargetId);

                            // IsLocal is stored only for group call paths on LinkedCapacityPlus.
                            if (m_systemType == SystemTypes.LinkedCapacityPlus && info.PathType == AudioPathType.GroupCall)
                                XmlHelper.AppendAttribute(audioPathNode.OwnerDocument, audioPathNode, "IsLocal", info.IsLocal);
                        }
                    }

                    XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
                    m_volume.Serialize(volumeNode);
                }

                // Reserves are written even for data radios, each through the reserve branch of
                // this same method.
                XmlElement reservesNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Reserves");
                foreach (StationInfoMototrboSwift reserve in m_reserves)
                {
                    XmlElement reserveNode = XmlHelper.AppendElement(node.OwnerDocument, reservesNode, "Reserve");
                    reserve.Serialize(reserveNode);
                }
            }
        }

        /// <summary>
        /// Reads what Serialize wrote back into this instance. Most optional values fall back to
        /// the current field value, but several attributes have no fallback, and the zone list,
        /// radio groups, audio paths and reserves are rebuilt from scratch.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            // A reserve restores only Used, passing its current value as the fallback.
            if (IsReserve)
                Used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));
            else
                base.Deserialize(node);

            m_hostName = XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);

            // Port values are parsed with int.Parse, so non-numeric text throws instead of keeping
            // the old value.
            m_port = int.Parse(XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
            m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));

            if (!IsReserve)
            {
                // RadioID and IsDataRadio are read with no fallback value, unlike the optional
                // attributes near them.
                m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID"));

                // Mode, CancelAlarmMode and DecodeEmergency are read only when present, so older
                // XML keeps the current values.
                if (node.HasAttribute("Mode"))
                    m_systemType = (SystemTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
                m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);

                if (node.HasAttribute("CancelAlarmMode"))
                    m_cancelAlarmMode = bool.Parse(XmlHelper.GetAttributeValue(node, "CancelAlarmMode"));

                if (node.HasAttribute("DecodeEmergency"))
                    m_decodeEmergency = bool.Parse(XmlHelper.GetAttributeValue(node, "DecodeEmergency"));

                m_isDataRadio = bool.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio"));
                if (!m_isDataRadio)
                {
                    m_voicePort = int.Parse(XmlHelper.GetAttributeValue(node, "VoicePort", m_voicePort.ToString()));
                    m_localVoicePort = int.Parse(XmlHelper.GetAttributeValue(node, "VoiceLocalPort", m_localVoicePort.ToString()));
                    m_audioCodecId = ushort.Parse(XmlHelper.GetAttributeValue(node, "AudioCodecId", m_audioCodecId.ToString()));

                    // Loaded as whole seconds straight into the field, without the 15 second
                    // minimum that the TxTimeout setter applies.
                    m_txTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "TXTimeout", (int)m_txTimeout.TotalSeconds));

                    m_microphoneDelayTime = TimeSpan.FromMilliseconds(XmlHelper.TryGetAttributeInt(node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds));
                    // When the loaded delay is zero, the roger beep fields are not read and keep
                    // their in-memory values.
                    if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
                    {
                        m_useRogerTone = XmlHelper.TryGetAttributeBoolean(node, "UseRogerBeep", m_useRogerTone);
                        if (m_useRogerTone)
                            m_rogerTone = XmlHelper.GetAttributeValue(node, "RogerBeepTone", m_rogerTone);
                    }

                    // The fallback is "0", so a missing RXDelay resets the delay rather than
                    // keeping it.
                    m_receiveDelay = TimeSpan.FromMilliseconds(int.Parse(XmlHelper.GetAttributeValue(node, "RXDelay", "0")));

                    m_pttMode = (PttModes)int.Parse(XmlHelper.GetAttributeValue(node, "PttMode", ((int)m_pttMode).ToString()));

                    {
                        // Without a RadioConfig element the whole radio configuration stays as it
                        // was.
                        XmlElement radioConfigNode = (XmlElement)node.SelectSingleNode("RadioConfig");
                        if (radioConfigNode != null)
                        {
                            // The zones are cleared before reading, so loading twice does not
                            // duplicate them.
                            m_radioConfig.Zones.Clear();

                            XmlElement zonesNode = (XmlElement)radioConfigNode.SelectSingleNode("Zones");
                            if (zonesNode != null)
                            {
                                foreach (XmlElement zoneNode in zonesNode.SelectNodes("Zone"))
                                {
                                    RadioZone zone = new RadioZone(int.Parse(XmlHelper.GetAttributeValue(zoneNode, "ZoneID")),
                                        XmlHelper.GetAttributeValue(zoneNode, "ZoneName"));

                                    XmlElement channelsNode = (XmlElement)zoneNode.SelectSingleNode("Channels");
                                    if (channelsNode != null)
                                    {
                                        foreach (XmlElement channelNode in channelsNode.SelectNodes("Channel"))
                                        {
                                            // DefaultRadioGroup falls back to 0 and Frequency to
                                            // 0, so channels from XML without these attributes
                                            // still load.
                                            RadioChannel channel = new RadioChannel(int.Parse(XmlHelper.GetAttributeValue(channelNode, "ChannelID")),
                                                XmlHelper.GetAttributeValue(channelNode, "ChannelName"),
                                                XmlHelper.TryGetAttributeInt(channelNode, "DefaultRadioGroup", 0));
                                            channel.Frequency = (ulong)XmlHelper.TryGetAttributeInt64(channelNode, "Frequency", 0);

                                            zone.Channels.Add(channel);
                                        }
                                    }

                                    m_radioConfig.Zones.Add(zone);
                                }
                            }

                            // The group array is always replaced, and it becomes empty when no
                            // RadioGroups element exists.
                            List<long> radioGroups = new List<long>();

                            XmlElement radioGroupsNode = (XmlElement)radioConfigNode.SelectSingleNode("RadioGroups");
                            if (radioGroupsNode != null)
                            {
                                foreach (XmlElement radioGroupNode in radioGroupsNode.SelectNodes("RadioGroup"))
                                {
                                    radioGroups.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
                                }
                            }

                            m_radioConfig.RadioGroups = radioGroups.ToArray();

                            m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);

                            // Read as an int, then narrowed to byte before the enum cast, which
                            // matches how Serialize wrote it.
                            m_radioConfig.AnalogSignalingSystem = (Analog.AnalogSignalingSystems)(byte)XmlHelper.TryGetInt(
                                radioConfigNode, "AnalogSignalingSystem", (byte)m_radioConfig.AnalogSignalingSystem);

                            // Only the selected system's sub-configuration is loaded, and only if
                            // its element exists; the other two keep their in-memory settings.
                            if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.SelectV)
                            {
                                XmlElement select5Node = (XmlElement)radioConfigNode.SelectSingleNode("Select5");
                                if (select5Node != null)
                                    RadioConfig.Select5Config.Deserialize(select5Node);
                            }
                            if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.QuickCall1)
                            {
                                XmlElement quickCall1Node = (XmlElement)radioConfigNode.SelectSingleNode("QuickCall1");
                                if (quickCall1Node != null)
                                    RadioConfig.QuickCall1Config.Deserialize(quickCall1Node);
                            }
                            if (RadioConfig.AnalogSignalingSystem == Analog.AnalogSignalingSystems.QuickCall2)
                            {
                                XmlElement quickCall2Node = (XmlElement)radioConfigNode.SelectSingleNode("QuickCall2");
                                if (quickCall2Node != null)
                                    RadioConfig.QuickCall2Config.Deserialize(quickCall2Node);
                            }
                        }
                    }

                    // Cleared before the system type check, so a station whose type does not store
                    // audio paths ends up with none.
                    m_audioPaths.Clear();

                    if (m_systemType == SystemTypes.CapacityPlus
                        || m_systemType == SystemTypes.ConnectPlus
                        || m_systemType == SystemTypes.LinkedCapacityPlus
                        || m_systemType == SystemTypes.CapacityMax
                        || m_systemType == SystemTypes.TrunkGeneric)
                    {
                        XmlElement audioPathsNode = (XmlElement)node.SelectSingleNode("AudioPaths");
                        if (audioPathsNode != null)
                        {
                            if (m_systemType == SystemTypes.LinkedCapacityPlus)
                                m_siteId = byte.Parse(XmlHelper.GetAttributeValue(audioPathsNode, "SiteId", m_siteId.ToString()));

                            foreach (XmlElement audioPathNode in audioPathsNode.SelectNodes("AudioPath"))
                            {
                                AudioPathInfo info = new AudioPathInfo();

                                // Each missing attribute falls back to the value of a freshly
                                // created AudioPathInfo.
                                info.Id = Guid.Parse(XmlHelper.GetAttributeValue(audioPathNode, "PathId", info.Id.ToString()));
                                info.Used = bool.Parse(XmlHelper.GetAttributeValue(audioPathNode, "Used", info.Used.ToString()));
                                info.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(audioPathNode, "AudioPathType", ((int)info.PathType).ToString()));
                                // Parsing through long and casting unchecked reverses the int cast
                                // in Serialize: a saved -1 is read back as 4294967295.
                                info.TargetId = unchecked((uint)long.Parse(XmlHelper.GetAttributeValue(audioPathNode, "AudioPathTarget", ((int)info.TargetId).ToString())));

                                if (m_systemType == SystemTypes.LinkedCapacityPlus && info.PathType == AudioPathType.GroupCall)
                                    info.IsLocal = bool.Parse(XmlHelper.GetAttributeValue(audioPathNode, "IsLocal", info.IsLocal.ToString()));

                                m_audioPaths.Add(info);
                            }
                        }
                    }

                    {
                        // Volume is read only when its element exists; otherwise the current
                        // volume settings stay.
                        XmlElement volumeNode = node.SelectSingleNode("Volume") as XmlElement;
                        if (volumeNode != null)
                            m_volume.Deserialize(volumeNode);
                    }
                }

                {
                    // Runs for data radios too; the list is emptied first, so the XML fully
                    // decides which reserves exist.
                    m_reserves.Clear();
                    XmlElement reservesNode = node.SelectSingleNode("Reserves") as XmlElement;
                    if (reservesNode != null)
                    {
                        // Each Reserve element becomes a new reserve instance, so it is read
                        // through the reserve branch of this method.
                        foreach (XmlNode reserveNode in reservesNode.SelectNodes("Reserve"))
                        {
                            if (reserveNode is XmlElement)
                            {
                                StationInfoMototrboSwift reserve = new StationInfoMototrboSwift(true);
                                reserve.Deserialize((XmlElement)reserveNode);
                                m_reserves.Add(reserve);
                            }
                        }
                    }
                    else
                    {
                        // Used only when there is no Reserves element; a single "Reserved" element
                        // is read as the one reserve.
                        XmlElement reservedNode = node.SelectSingleNode("Reserved") as XmlElement;
                        if (reservedNode != null)
                        {
                            StationInfoMototrboSwift reserve = new StationInfoMototrboSwift(true);
                            reserve.Deserialize(reservedNode);
                            m_reserves.Add(reserve);
                        }
                    }
                }
            }
        }

        #endregion IXmlSerialized

        /// <summary>
        /// Copies runtime state from another station, leaving this instance's stored settings
        /// alone.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            // The base fields are merged first, so a source of another station type still gets the
            // common merge.
            base.MergeRuntime(source);

            // A source of a different type stops here, after only the base merge.
            StationInfoMototrboSwift src = source as StationInfoMototrboSwift;
            if (src == null)
                return;

            // Volume and radio config are updated in place because this class exposes both objects
            // read-only.
            m_volume.Update(src.Volume);
            m_radioConfig.MergeRuntime(src.m_radioConfig);
        }
    }
}
