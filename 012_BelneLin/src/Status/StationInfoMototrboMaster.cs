/*
 * Holds the settings of one radio station entry (network address, radio ID, audio devices,
 * transmit timing, zone and channel layout, audio paths and volume) and moves them to and from an
 * XML element. Serialize writes the base attributes first, then a Version attribute and the core
 * attributes. Only for a non-data radio does it add the audio, timing, RadioConfig, AudioPaths and
 * Volume parts. Deserialize reads the same layout back in the same order, keeps current values
 * where optional attributes are absent, and adjusts the address of files older than version 2.
 * MergeRuntime copies volume and radio config state from another instance, and VolumeInfo carries
 * the two volume levels in XML and binary form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using BelneLin.Common;
using GALVETIX.Description;
using BelneLin.Status.AudioPath;
using BelneLin.Status.Analog;

namespace BelneLin.Status
{
	/// <summary>
	/// Station settings with an XML form whose shape depends on IsDataRadio, SystemType,
	/// MicrophoneDelayTime, UseSerialPort and AnalogSignalingSystem; the same gates decide both
	/// what Serialize writes and what Deserialize reads.
	/// </summary>
	public class StationInfoMototrboMaster : StationInfoCommon
    {
        /// <summary>
        /// Written as the Version attribute. Deserialize treats any lower value, including a
        /// missing attribute read as 0, as the older layout and shifts the address by one.
        /// </summary>
        private static int C_VERSION = 2;


		public StationInfoMototrboMaster()
		{

		}

		#region [Declarations]

		private IPAddress m_address = IPAddress.None;
		/// <summary>
		/// Initial value only; Deserialize always overwrites it from the RadioID attribute.
		/// </summary>
		private int m_radioId = 0xfafa;
        /// <summary>
        /// When true, Serialize writes none of the audio, timing, RadioConfig, AudioPaths or Volume
        /// parts, and Deserialize skips them, so those fields keep whatever values they held
        /// before.
        /// </summary>
        private bool m_isDataRadio = false;

        private string m_player = string.Empty;
        private string m_recorder = string.Empty;
        private bool m_useFrontMicrophone = false;
        private bool m_useSerialPort = false;
        private string m_serialPortName = string.Empty;

        /// <summary>
        /// Chooses whether AudioPaths are persisted (CapacityPlus, ConnectPlus, LinkedCapacityPlus,
        /// CapacityMax) and whether SiteId and IsLocal are included (LinkedCapacityPlus only). It
        /// starts at the enum's zero value until set or read.
        /// </summary>
        private SystemTypes m_systemType;
        /// <summary>
        /// Persisted only for LinkedCapacityPlus, as an attribute of the AudioPaths element rather
        /// than of the station node.
        /// </summary>
        private byte m_siteId;
        private string m_systemName = string.Empty;
        /// <summary>
        /// Exposed without a setter, so callers edit this one list in place. Deserialize clears it
        /// for every non-data radio, even when the system type carries no paths.
        /// </summary>
        private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();

        /// <summary>
        /// These three default to true and keep that value when their attributes are missing from
        /// the XML.
        /// </summary>
        private bool m_cancelAlarmMode = true;
        private bool m_decodeCallAlert = true;
        private bool m_decodeEmergency = true;

        /// <summary>
        /// Sixty seconds by default; also the fallback when the TXTimeout attribute is absent on
        /// load.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        /// <summary>
        /// A delay of zero (after truncation to whole milliseconds) means the roger tone settings
        /// are neither written nor read.
        /// </summary>
        private TimeSpan m_microphoneDelayTime = TimeSpan.Zero;

        private bool m_useRogerTone = false;
        private string m_rogerTone = string.Empty;

        private bool m_allowCSBKData = false;

        /// <summary>
        /// The same instance is kept for the object's life; Deserialize and MergeRuntime change its
        /// contents in place rather than replacing it.
        /// </summary>
        private RadioModeConfig m_radioConfig = new RadioModeConfig();

        /// <summary>
        /// Like m_radioConfig, this instance is never replaced; only its two levels change.
        /// </summary>
        private VolumeInfo m_volume = new VolumeInfo();

		#endregion

		#region [Properties]

		/// <summary>
		/// Defaults to IPAddress.None until set or read from the IPAddress attribute.
		/// </summary>
		public System.Net.IPAddress Address
		{
			get { return m_address; }
			set { m_address = value; }
		}

		public int RadioID
		{
			get { return m_radioId; }
			set { m_radioId = value; }
		}

        public bool IsDataRadio
        {
            get { return m_isDataRadio; }
            set { m_isDataRadio = value; }
        }

		public string Player {
            get { return m_player; }
            set { m_player = value; }
		}

        public string Recorder {
            get { return m_recorder; }
            set { m_recorder = value; }
        }

        public bool UseFrontMicrophone
        {
            get { return m_useFrontMicrophone; }
            set { m_useFrontMicrophone = value; }
        }

        public bool UseSerialPort
        {
            get { return m_useSerialPort; }
            set { m_useSerialPort = value; }
        }

        public string SerialPortName
        {
            get { return m_serialPortName; }
            set { m_serialPortName = value; }
        }

        #region [Volume]

        /// <summary>
        /// Read-only reference; callers change the levels through the returned VolumeInfo.
        /// </summary>
        public VolumeInfo Volume
        {
            get { return m_volume; }
        }

        #endregion

        #region [XFM]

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
        /// No setter: the list is filled by Deserialize or edited by callers in place.
        /// </summary>
        public List<AudioPathInfo> AudioPaths
        {
            get { return m_audioPaths; }
        }

        public byte SiteId
        {
            get { return m_siteId; }
            set { m_siteId = value; }
        }

        #endregion

        #region [SmartPTT]

        public bool CancelAlarmMode
        {
            get { return m_cancelAlarmMode; }
            set { m_cancelAlarmMode = value; }
        }

        public bool DecodeCallAlert
        {
            get { return m_decodeCallAlert; }
            set { m_decodeCallAlert = value; }
        }

        public bool DecodeEmergency
        {
            get { return m_decodeEmergency; }
            set { m_decodeEmergency = value; }
        }

        /// <summary>
        /// Nonzero values under 15 seconds are raised to 15, while zero is kept as is. For example,
        /// 5 s becomes 15 s, 0 stays 0 and 20 s stays 20 s. Deserialize writes the field directly,
        /// so a stored TXTimeout below 15 is loaded unclamped.
        /// </summary>
        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            set
            {
                if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15)
                {
                    m_txTimeout = new TimeSpan(0, 0, 15);
                }
                else
                {
                    m_txTimeout = value;
                }
            }
        }

        /// <summary>
        /// No validation; any value above zero whole milliseconds enables saving and loading of the
        /// roger tone settings.
        /// </summary>
        public TimeSpan MicrophoneDelayTime
        {
            get { return m_microphoneDelayTime; }
            set { m_microphoneDelayTime = value; }
        }

        public bool UseRogerTone
        {
            get { return m_useRogerTone; }
            set { m_useRogerTone = value; }
        }

        public string RogerTone
        {
            get { return m_rogerTone; }
            set { m_rogerTone = value; }
        }

        public bool AllowCSBKData
        {
            get { return m_allowCSBKData; }
            set { m_allowCSBKData = value; }
        }

        public RadioModeConfig RadioConfig
        {
            get { return m_radioConfig; }
        }

        #endregion

		#endregion

		#region [Methods]

		/// <summary>
		/// The base attributes are written first, then Version, so a reader can find the version
		/// before interpreting the station-specific attributes.
		/// </summary>
		public override void Serialize(XmlElement node)
		{
			base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Version", C_VERSION);

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_address);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
            // The system type is stored as its integer enum value under the name Mode.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_systemType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CancelAlarmMode", m_cancelAlarmMode);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "DecodeCallAlert", m_decodeCallAlert);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "DecodeEmergency", m_decodeEmergency);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowCSBKData", m_allowCSBKData);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);

            // Data radios stop here; everything below is audio-related and omitted for them.
            if (!m_isDataRadio)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Player", m_player);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Recorder", m_recorder);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseFrontMicrophone", m_useFrontMicrophone);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseSerialPort", m_useSerialPort);

                // The port name is saved only while the serial port is in use, so a name set with
                // UseSerialPort false is not persisted.
                if (m_useSerialPort)
                {
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "SerialPortName", m_serialPortName);
                }

                // Stored as whole seconds, truncating any fraction; 15.7 s is written as 15. The
                // delay below is likewise truncated to whole milliseconds.
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds);

                // The roger tone attributes depend on a positive microphone delay, and Deserialize
                // applies the same test before reading them.
                if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
                {
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseRogerBeep", m_useRogerTone);

                    if (m_useRogerTone)
                    {
                        XmlHelper.AppendAttribute(node.OwnerDocument, node, "RogerBeepTone", m_rogerTone);
                    }
                }

                // RadioConfig holds four child elements in order: Zones, RadioGroups,
                // TransmitStartAlways and AnalogSignalingSystem, plus at most one signalling
                // config block.
                XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");

                {
                    // Zones
                    #region [Serialize Zones]

                    XmlElement zonesNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Zones");

                    // Each zone becomes a Zone element with its ID and name, holding a Channels
                    // element with one Channel per radio channel.
                    foreach (RadioZone zone in m_radioConfig.Zones)
                    {
                        XmlElement zoneNode = XmlHelper.AppendElement(node.OwnerDocument, zonesNode, "Zone");

                        XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneID", zone.Id);
                        XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneName", zone.Name);

                        XmlElement channelsNode = XmlHelper.AppendElement(node.OwnerDocument, zoneNode, "Channels");

                        foreach (RadioChannel c in zone.Channels)
                        {
                            XmlElement channelNode = XmlHelper.AppendElement(node.OwnerDocument, channelsNode, "Channel");

                            XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelID", c.Id);
                            XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelName", c.Name);
                            XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "DefaultRadioGroup", c.DefaultRadioGroupId);
                            XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "Frequency", c.Frequency);
                        }
                    }

                    #endregion

                    // RadioGroups

                    #region [Serialize RadioGroups]

                    XmlElement radioGroupsNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "RadioGroups");

                    // Each radio group ID is written as a long in its own RadioGroup element.
                    foreach (long radioId in m_radioConfig.RadioGroups)
                    {
                        XmlElement radioGroupNode = XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup");

                        XmlHelper.AppendAttribute(node.OwnerDocument, radioGroupNode, "RadioID", radioId);
                    }

                    #endregion

                    // TransmitStartAlways

                    #region [Serialize TransmitStartAlways]

                    XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);

                    #endregion

                    // AnalogSignalingSystem

                    #region [Serialize AnalogSignalingSystem]

                    XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "AnalogSignalingSystem", (int)(byte)m_radioConfig.AnalogSignalingSystem);

                    // Only the config block for the selected signalling system is written; the
                    // settings of the other systems are not saved.
                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.SelectV)
                    {
                        XmlElement select5ConfigNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "Select5");
                        RadioConfig.Select5Config.Serialize(select5ConfigNode);
                    }

                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
                    {
                        XmlElement quickCall1ConfigNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "QuickCall1");
                        RadioConfig.QuickCall1Config.Serialize(quickCall1ConfigNode);
                    }

                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
                    {
                        XmlElement quickCall2ConfigNode = XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "QuickCall2");
                        RadioConfig.QuickCall2Config.Serialize(quickCall2ConfigNode);
                    }

                    #endregion
                }

                // Audio paths are persisted only for these four system types; for any other type,
                // m_audioPaths is not written at all.
                if (m_systemType == SystemTypes.CapacityPlus ||
                    m_systemType == SystemTypes.ConnectPlus ||
                    m_systemType == SystemTypes.LinkedCapacityPlus ||
                    m_systemType == SystemTypes.CapacityMax)
                {
                    #region [Serialize AudioPaths]

                    XmlElement paths = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");

                    // SiteId is added to the AudioPaths element only for LinkedCapacityPlus.
                    if (m_systemType == SystemTypes.LinkedCapacityPlus)
                    {
                        XmlHelper.AppendAttribute(paths.OwnerDocument, paths, "SiteId", m_siteId);
                    }

                    foreach (AudioPathInfo pathInfo in m_audioPaths)
                    {
                        XmlElement p = XmlHelper.AppendElement(paths.OwnerDocument, paths, "AudioPath");

                        XmlHelper.AppendAttribute(p.OwnerDocument, p, "PathId", pathInfo.Id);
                        XmlHelper.AppendAttribute(p.OwnerDocument, p, "Used", pathInfo.Used);
                        XmlHelper.AppendAttribute(p.OwnerDocument, p, "AudioPathType", (int)pathInfo.PathType);
                        XmlHelper.AppendAttribute(p.OwnerDocument, p, "AudioPathTarget", (int)pathInfo.TargetId);

                        // IsLocal is written only for group call paths on LinkedCapacityPlus,
                        // which is the only case Deserialize reads it back.
                        if (m_systemType == SystemTypes.LinkedCapacityPlus && pathInfo.PathType == AudioPathType.GroupCall)
                        {
                            XmlHelper.AppendAttribute(p.OwnerDocument, p, "IsLocal", pathInfo.IsLocal);
                        }
                    }

                    #endregion
                }

                #region [Serialize Volume]

                // Volume is a direct child of the station node, not of RadioConfig.
                XmlElement volume = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
                m_volume.Serialize(volume);

                #endregion
            }
        }

        /// <summary>
        /// Mirrors Serialize. Missing optional attributes keep the current field values, so loading
        /// into a used instance leaves its earlier values in place wherever the XML is silent.
        /// </summary>
        public override void Deserialize(XmlElement node)
		{
			base.Deserialize(node);

            // A missing Version attribute reads as "0" and selects the pre-version-2 handling
            // below.
            int version = int.Parse(XmlHelper.GetAttributeValue(node, "Version", "0"));

            // IP address

			m_address = IPAddress.Parse(XmlHelper.GetAttributeValue(node, "IPAddress")); 

            if (version < 2)
            {
                byte[] ip = m_address.GetAddressBytes();
                ip[3] += 1;
                m_address = new IPAddress(ip);
            }
            
            // RadioID has no default here, unlike most attributes, so it is always replaced from
            // the XML.
            m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID"));

            // Without a Mode attribute, the current system type is kept, and it still drives the
            // audio path handling below.
            if (node.HasAttribute("Mode"))
            {
                m_systemType = (SystemTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
            }

            // CPSiteName falls back to the current name, passed as the default value.
            m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);

			if (node.HasAttribute("CancelAlarmMode"))
			{
				m_cancelAlarmMode = bool.Parse(XmlHelper.GetAttributeValue(node, "CancelAlarmMode"));
			}

			if (node.HasAttribute("DecodeCallAlert"))
			{
				m_decodeCallAlert = bool.Parse(XmlHelper.GetAttributeValue(node, "DecodeCallAlert"));
			}

			if (node.HasAttribute("DecodeEmergency"))
			{
				m_decodeEmergency = bool.Parse(XmlHelper.GetAttributeValue(node, "DecodeEmergency"));
			}

            // The current value is converted to text and used as the default, so a missing
            // attribute parses back to the same value.
            m_allowCSBKData = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowCSBKData", m_allowCSBKData.ToString()));

            // IsDataRadio is read without a default and decides whether any of the following parts
            // are read.
            m_isDataRadio = bool.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio"));

            if (!m_isDataRadio)
            {
                // Player and Recorder are read without defaults, unlike the flags that follow.
                m_player = XmlHelper.GetAttributeValue(node, "Player");
                m_recorder = XmlHelper.GetAttributeValue(node, "Recorder");

                if (node.HasAttribute("UseFrontMicrophone"))
                {
                    m_useFrontMicrophone = bool.Parse(XmlHelper.GetAttributeValue(node, "UseFrontMicrophone"));
                }

                if (node.HasAttribute("UseSerialPort"))
                {
                    m_useSerialPort = bool.Parse(XmlHelper.GetAttributeValue(node, "UseSerialPort"));
                }

                // Tested after UseSerialPort is read, so this uses the loaded flag, or the
                // previous one when the attribute is missing.
                if (m_useSerialPort)
                {
                    m_serialPortName = XmlHelper.GetAttributeValue(node, "SerialPortName");
                }

                // The current values serve as defaults, in seconds and milliseconds to match how
                // Serialize wrote them.
                m_txTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "TXTimeout", (int)m_txTimeout.TotalSeconds));
                m_microphoneDelayTime = TimeSpan.FromMilliseconds(XmlHelper.TryGetAttributeInt(node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds));

                // Uses the freshly loaded delay, the same gate as in Serialize.
                if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
                {
                    m_useRogerTone = XmlHelper.TryGetAttributeBoolean(node, "UseRogerBeep", m_useRogerTone);

                    if (m_useRogerTone)
                    {
                        m_rogerTone = XmlHelper.GetAttributeValue(node, "RogerBeepTone", m_rogerTone);
                    }
                }

                // Without a RadioConfig element, m_radioConfig keeps all its zones, groups and
                // signalling settings unchanged.
                XmlElement radioConfigNode = node.SelectSingleNode("RadioConfig") as XmlElement;

                if (radioConfigNode != null)
                {
                    #region [Deserialize Zones]

                    // Zones are cleared before rebuilding so that a reload does not append
                    // duplicates.
                    m_radioConfig.Zones.Clear();

                    XmlElement zonesNode = radioConfigNode.SelectSingleNode("Zones") as XmlElement;

                    if (zonesNode != null)
                    {
                        foreach (XmlElement zoneNode in zonesNode.SelectNodes("Zone"))
                        {
                            // ZoneID must parse as an int; there is no default for it.
                            RadioZone zone = new RadioZone(
                                                int.Parse(XmlHelper.GetAttributeValue(zoneNode, "ZoneID")),
                                                XmlHelper.GetAttributeValue(zoneNode, "ZoneName"));

                            XmlElement channelsNode = zoneNode.SelectSingleNode("Channels") as XmlElement;

                            if (channelsNode != null)
                            {
                                foreach (XmlElement channelNode in channelsNode.SelectNodes("Channel"))
                                {
                                    // A missing DefaultRadioGroup becomes 0, while ChannelID must
                                    // be present and numeric.
                                    RadioChannel channel = new RadioChannel(
                                                                int.Parse(XmlHelper.GetAttributeValue(channelNode, "ChannelID")),
                                                                XmlHelper.GetAttributeValue(channelNode, "ChannelName"),
                                                                XmlHelper.TryGetAttributeInt(channelNode, "DefaultRadioGroup", 0));

                                    // The frequency is read as a signed 64-bit value and cast to
                                    // ulong; a missing attribute gives 0.
                                    channel.Frequency = (ulong)XmlHelper.TryGetAttributeInt64(channelNode, "Frequency", 0);

                                    zone.Channels.Add(channel);
                                }
                            }

                            m_radioConfig.Zones.Add(zone);
                        }
                    }

                    #endregion

                    // RadioGroups

                    #region [Deserialize RadioGroups]

                    List<long> l = new List<long>();

                    // The groups are gathered in a new list and replace the whole array below, so
                    // a RadioConfig without RadioGroups leaves an empty array.
                    XmlElement radioGroupsNode = radioConfigNode.SelectSingleNode("RadioGroups") as XmlElement;

                    if (radioGroupsNode != null)
                    {
                        foreach (XmlElement radioGroupNode in radioGroupsNode.SelectNodes("RadioGroup"))
                        {
                            l.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
                        }
                    }

                    m_radioConfig.RadioGroups = l.ToArray();

                    #endregion

                    // TransmitStartAlways

                    #region [Deserialize TransmitStartAlways]

                    m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);

                    #endregion

                    // AnalogSignalingSystem

                    #region [Deserialize AnalogSignalingSystem]

                    m_radioConfig.AnalogSignalingSystem = (AnalogSignalingSystems)(byte)XmlHelper.TryGetInt(radioConfigNode, "AnalogSignalingSystem", (byte)m_radioConfig.AnalogSignalingSystem);
                    
                    // Only the block of the selected system is read. If that element is missing,
                    // the config object keeps its previous values.
                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.SelectV)
                    {
                        XmlElement select5ConfigNode = radioConfigNode.SelectSingleNode("Select5") as XmlElement;

                        if (select5ConfigNode != null)
                        {
                            RadioConfig.Select5Config.Deserialize(select5ConfigNode);
                        }
                    }

                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
                    {
                        XmlElement quickCall1ConfigNode = radioConfigNode.SelectSingleNode("QuickCall1") as XmlElement;

                        if (quickCall1ConfigNode != null)
                        {
                            RadioConfig.QuickCall1Config.Deserialize(quickCall1ConfigNode);
                        }
                    }

                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
                    {
                        XmlElement quickCall2ConfigNode = radioConfigNode.SelectSingleNode("QuickCall2") as XmlElement;

                        if (quickCall2ConfigNode != null)
                        {
                            RadioConfig.QuickCall2Config.Deserialize(quickCall2ConfigNode);
                        }
                    }

                    #endregion
                }

                // Cleared for every non-data radio, so a system type without audio paths ends with
                // an empty list.
                m_audioPaths.Clear();

                if (m_systemType == SystemTypes.CapacityPlus ||
                    m_systemType == SystemTypes.ConnectPlus ||
                    m_systemType == SystemTypes.LinkedCapacityPlus ||
                    m_systemType == SystemTypes.CapacityMax)
                {
                    #region [Deserialize AudioPaths]

                    XmlElement paths = node.SelectSingleNode("AudioPaths") as XmlElement;

                    if (paths != null)
                    {
                        if (m_systemType == SystemTypes.LinkedCapacityPlus)
                        {
                            // SiteId falls back to the current value when the attribute is absent.
                            m_siteId = byte.Parse(XmlHelper.GetAttributeValue(paths, "SiteId", m_siteId.ToString()));
                        }

                        foreach (XmlElement p in paths.SelectNodes("AudioPath"))
                        {
                            AudioPathInfo pathInfo = new AudioPathInfo();

                            // Each missing attribute keeps the value a new AudioPathInfo starts
                            // with, converted to text and parsed back.
                            pathInfo.Id = Guid.Parse(XmlHelper.GetAttributeValue(p, "PathId", pathInfo.Id.ToString()));
                            pathInfo.Used = bool.Parse(XmlHelper.GetAttributeValue(p, "Used", pathInfo.Used.ToString()));
                            pathInfo.PathType = (AudioPathType)(int.Parse(XmlHelper.GetAttributeValue(p, "AudioPathType", ((int)pathInfo.PathType).ToString())));
                            // Written as int, so a target above int.MaxValue is stored negative; it
                            // is read back through long and restored to its unsigned value. A
                            // missing attribute keeps the current TargetId of a new AudioPathInfo.
                            pathInfo.TargetId = unchecked((uint)long.Parse(XmlHelper.GetAttributeValue(p, "AudioPathTarget", ((int)pathInfo.TargetId).ToString())));

                            // Read under the same condition used to write it; otherwise IsLocal
                            // keeps the new object's value.
                            if (m_systemType == SystemTypes.LinkedCapacityPlus && pathInfo.PathType == AudioPathType.GroupCall)
                            {
                                pathInfo.IsLocal = bool.Parse(XmlHelper.GetAttributeValue(p, "IsLocal", pathInfo.IsLocal.ToString()));
                            }

                            m_audioPaths.Add(pathInfo);
                        }
                    }

                    #endregion
                }

                #region [Deserialize Volume]

                // Without a Volume element, the current levels stay unchanged.
                XmlElement volume = node.SelectSingleNode("Volume") as XmlElement;

                if (volume != null)
                {
                    m_volume.Deserialize(volume);
                }

                #endregion
            }
        }

        /// <summary>
        /// Base state is merged first. For a source of another type, only that base merge happens;
        /// otherwise the volume levels are copied and the radio config merge is delegated to
        /// RadioModeConfig.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);

            StationInfoMototrboMaster sourceXcmp = source as StationInfoMototrboMaster;

            if (sourceXcmp == null)
            {
                return;
            }

            m_volume.Update(sourceXcmp.Volume);

            m_radioConfig.MergeRuntime(sourceXcmp.m_radioConfig);
        }

        /// <summary>
        /// An iterator that yields nothing, so callers always receive an empty sequence.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield break;
        }

        #endregion

    }

    #region [VolumeInfo]

    /// <summary>
    /// Record and playback levels as 16-bit values, with XML and binary forms and a field-by-field
    /// comparison.
    /// </summary>
    public class VolumeInfo : ISerializableObject
    {
        private short m_record = 0;
        public short Record
        {
            get { return m_record; }
            set { m_record = value; }
        }

        private short m_playback = 0;
        public short Playback
        {
            get { return m_playback; }
            set { m_playback = value; }
        }

        /// <summary>
        /// Copies both levels from source; a null source throws NullReferenceException.
        /// </summary>
        public void Update(VolumeInfo source)
        {
            m_record = source.m_record;
            m_playback = source.m_playback;
        }

        #region [ISerializableObject]

        /// <summary>
        /// Both levels are written as decimal text in the Record and Playback attributes.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Record", m_record.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Playback", m_playback.ToString());
        }

        /// <summary>
        /// A missing attribute falls back to the current value. Because TryParse sets its out value
        /// to 0 on failure, a non-numeric or out-of-range text such as "40000" sets the level to 0
        /// rather than keeping the old one.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            short.TryParse(XmlHelper.GetAttributeValue(node, "Record", m_record.ToString()), out m_record);
            short.TryParse(XmlHelper.GetAttributeValue(node, "Playback", m_playback.ToString()), out m_playback);
        }

        /// <summary>
        /// Writes record then playback, two Int16 values (4 bytes); the BinaryReader overload reads
        /// them in that same order.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_record);
            writer.Write(m_playback);
        }

        /// <summary>
        /// Expects the 4-byte layout of the BinaryWriter overload, record first.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            m_record = reader.ReadInt16();
            m_playback = reader.ReadInt16();
        }

        /// <summary>
        /// Null compares unequal; otherwise both levels must match exactly.
        /// </summary>
        public bool EqualsContent(VolumeInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (m_record != other.m_record)
            {
                return false;
            }

            if (m_playback != other.m_playback)
            {
                return false;
            }

            return true;
        }

        #endregion

    }

    #endregion

}
