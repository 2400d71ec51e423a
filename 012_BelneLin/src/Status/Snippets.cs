/*
 * Holds XML-saved settings for a station without RF, for a Kairos repeater with two digital slots
 * and one analog channel, and for a TETRA data service. Each class writes its values as attributes
 * and child elements of a given XmlElement in Serialize and reads them back in Deserialize, where
 * a missing attribute usually falls back to the value the field already holds. A Kairos repeater
 * owns three StationInfoKairosSlot objects, and each slot keeps a back reference to it. The
 * repeater's mode decides which slot elements are written and, in GetUsedPorts, which local UDP
 * ports are reported. MergeRuntime copies runtime state from another instance of the same type
 * down into the slots, volume, radio config and audio paths.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;
using BelneLin.Properties;

namespace BelneLin.Status
{
    /// <summary>
    /// Station settings without RF parameters: a data-services flag plus a list of audio paths,
    /// each saved as its own AudioPath element.
    /// </summary>
    public class StationInfoNoRF : StationInfoCommon
    {
        /// <summary>
        /// Written as the ConfigVersion attribute by Serialize.
        /// </summary>
        private static int C_VERSION = 1;
        private bool m_useDataServices;
        /// <summary>
        /// The list instance is created once and exposed read-only, so callers change its contents
        /// instead of replacing it.
        /// </summary>
        private List<BelneLin.Status.AudioPath.AudioPathInfo> m_audioPaths = new List<BelneLin.Status.AudioPath.AudioPathInfo>();

        public StationInfoNoRF()
        {
        }

        public bool UseDataServices
        {
            get => this.m_useDataServices;
            set => this.m_useDataServices = value;
        }

        public List<BelneLin.Status.AudioPath.AudioPathInfo> AudioPaths => this.m_audioPaths;

        /// <summary>
        /// The base class writes its attributes first, then this class adds its own. Each audio
        /// path becomes one AudioPath child under a single AudioPaths element, and the path type is
        /// stored as its integer enum value.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", (object) StationInfoNoRF.C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseDataServices", (object) this.m_useDataServices);
            XmlElement xmlElement = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "AudioPaths");
            foreach (BelneLin.Status.AudioPath.AudioPathInfo mAudioPath in this.m_audioPaths)
            {
                XmlElement parent = XmlHelper.AppendElement(xmlElement.OwnerDocument, (XmlNode) xmlElement, "AudioPath");
                XmlHelper.AppendAttribute(parent.OwnerDocument, parent, "PathId", (object) mAudioPath.Id);
                XmlHelper.AppendAttribute(parent.OwnerDocument, parent, "Used", (object) mAudioPath.Used);
                XmlHelper.AppendAttribute(parent.OwnerDocument, parent, "AudioPathType", (object) (int) mAudioPath.PathType);
                XmlHelper.AppendAttribute(parent.OwnerDocument, parent, "AudioPathSource", (object) mAudioPath.SourceId);
                XmlHelper.AppendAttribute(parent.OwnerDocument, parent, "AudioPathTarget", (object) mAudioPath.TargetId);
            }
        }

        /// <summary>
        /// If there is no AudioPaths child, the method returns before clearing the list, so the
        /// paths already held are kept. When the element is present, the list is rebuilt from
        /// scratch.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            int int32 = XmlHelper.TryGetAttributeInt(node, "ConfigVersion", 0);
            this.m_useDataServices = XmlHelper.TryGetAttributeBoolean(node, "UseDataServices", this.m_useDataServices);
            if (!(node.SelectSingleNode("AudioPaths") is XmlElement xmlElement))
                return;
            this.m_audioPaths.Clear();
            foreach (XmlElement selectNode in xmlElement.SelectNodes("AudioPath"))
            {
                // Each attribute defaults to the value held by a freshly constructed
                // AudioPathInfo, so a missing attribute keeps that default. A present but
                // malformed value makes Guid.Parse, bool.Parse, int.Parse or uint.Parse throw,
                // which aborts the remaining entries.
                BelneLin.Status.AudioPath.AudioPathInfo audioPathInfo = new BelneLin.Status.AudioPath.AudioPathInfo();
                audioPathInfo.Id = Guid.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "PathId", ((object) audioPathInfo.Id).ToString()));
                audioPathInfo.Used = bool.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "Used", ((object) audioPathInfo.Used).ToString()));
                // The integer is cast straight to the enum without a range check, so for example a
                // stored 7 becomes (AudioPathType)7 even if no member has that value.
                audioPathInfo.PathType = (BelneLin.Status.AudioPath.AudioPathType) int.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "AudioPathType", ((int) audioPathInfo.PathType).ToString()));
                audioPathInfo.SourceId = uint.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "AudioPathSource", audioPathInfo.SourceId.ToString()));
                audioPathInfo.TargetId = uint.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "AudioPathTarget", audioPathInfo.TargetId.ToString()));
                this.m_audioPaths.Add(audioPathInfo);
            }
        }

        /// <summary>
        /// An iterator with only a yield break, so it always returns an empty sequence for this
        /// station type.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield break;
        }
    }

    /// <summary>
    /// Konfiguracja stacji Kairos
    /// </summary>
    public class StationInfoKairos : StationInfoCommon
    {
        /// <summary>
        /// Written as the ConfigVersion attribute by Serialize.
        /// </summary>
        private static int C_VERSION = 1;
        private RepeaterModes m_mode;
        private string m_hostName = string.Empty;
        private string m_userName = "kairos";
        private string m_password = "kairos";
        private int m_radioId = 64250;
        /// <summary>
        /// Default transmit timeout of 60 seconds. The TxTimeout setter keeps any non-zero value at
        /// 15 seconds or more.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        private TimeSpan m_keepAliveInterval = new TimeSpan(0, 0, 10);
        private int m_hangTimeGroup = 3000;
        private int m_hangTimePrivate = 4000;
        private int m_hangTimeEmergency = 4000;
        /// <summary>
        /// The three slot objects are created in the constructor and are never replaced, so the
        /// Slot1, Slot2 and Analog properties always return the same instances.
        /// </summary>
        private StationInfoKairosSlot m_slot1;
        private StationInfoKairosSlot m_slot2;
        private StationInfoKairosSlot m_analog;
        private PrivacyInfo m_privacy = new PrivacyInfo();
        private List<BelneLin.Status.AudioPath.AudioPathInfo> m_audioPaths = new List<BelneLin.Status.AudioPath.AudioPathInfo>();

        /// <summary>
        /// Utwórz obiekt
        /// </summary>
        public StationInfoKairos()
        {
            // All three slots start with the same default ports, and the lines below shift them
            // apart. Slot1 keeps voice 40000 and data 40001, Slot2 is raised by 2 to 40002 and
            // 40003, and Analog is raised by 4 to 40004 and 40005, so the defaults never collide.
            this.m_slot1 = new StationInfoKairosSlot(this);
            this.m_slot2 = new StationInfoKairosSlot(this);
            this.m_analog = new StationInfoKairosSlot(this);
            this.m_slot2.LocalVoicePort += 2;
            this.m_slot2.RemoteVoicePort += 2;
            this.m_slot2.LocalDataPort += 2;
            this.m_slot2.RemoteDataPort += 2;
            this.m_analog.LocalVoicePort += 4;
            this.m_analog.RemoteVoicePort += 4;
            this.m_analog.LocalDataPort += 4;
            this.m_analog.RemoteDataPort += 4;
        }

        public string HostName
        {
            get => this.m_hostName;
            set => this.m_hostName = value;
        }

        public string UserName
        {
            get => this.m_userName;
            set => this.m_userName = value;
        }

        public string Password
        {
            get => this.m_password;
            set => this.m_password = value;
        }

        public int RadioID
        {
            get => this.m_radioId;
            set => this.m_radioId = value;
        }

        /// <summary>
        /// Tryb pracy repeatera
        /// </summary>
        public RepeaterModes Mode
        {
            get => this.m_mode;
            set => this.m_mode = value;
        }

        public TimeSpan TxTimeout
        {
            get => this.m_txTimeout;
            set
            {
                // Zero is kept as is. Any other value under 15 seconds is raised to 15: 5 s
                // becomes 15 s, 20 s stays 20 s, and 0 stays 0. Deserialize writes the field
                // directly and does not go through this check.
                if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15.0)
                    this.m_txTimeout = new TimeSpan(0, 0, 15);
                else
                    this.m_txTimeout = value;
            }
        }

        public TimeSpan KeepAliveInterval
        {
            get => this.m_keepAliveInterval;
            set => this.m_keepAliveInterval = value;
        }

        public int HangTimeGroup
        {
            get => this.m_hangTimeGroup;
            set => this.m_hangTimeGroup = value;
        }

        public int HangTimePrivate
        {
            get => this.m_hangTimePrivate;
            set => this.m_hangTimePrivate = value;
        }

        public int HangTimeEmergency
        {
            get => this.m_hangTimeEmergency;
            set => this.m_hangTimeEmergency = value;
        }

        public PrivacyInfo Privacy => this.m_privacy;

        public StationInfoKairosSlot Slot1 => this.m_slot1;

        public StationInfoKairosSlot Slot2 => this.m_slot2;

        public StationInfoKairosSlot Analog => this.m_analog;

        public List<BelneLin.Status.AudioPath.AudioPathInfo> AudioPaths => this.m_audioPaths;

        /// <summary>
        /// Which child elements are written depends on Mode. Privacy is written unless the mode is
        /// Analog. Slot1 and Slot2 are written for Digital and Mixed. Analog is written for Analog
        /// and Mixed, so a Mixed repeater stores all four children.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", (object) StationInfoKairos.C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", this.m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", this.m_userName);
            // Encrypt receives the station Guid text together with the password, and Deserialize
            // passes the same Guid text to Decrypt. The password therefore reads back correctly
            // only if Guid is the same when it is written and when it is read.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", DefaultCrypter.Encrypt(((object) this.Guid).ToString(), this.m_password));
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", (object) this.m_radioId);
            // The mode is stored as its byte value, and Deserialize reads it back with byte.Parse.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (object) (byte) this.m_mode);
            // Both TimeSpans are stored as whole seconds. The int cast truncates, so 10.7 s is
            // written as 10.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "KeepAliveInterval", (object) (int) this.m_keepAliveInterval.TotalSeconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (object) (int) this.m_txTimeout.TotalSeconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimeGroup", (object) this.m_hangTimeGroup);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimePrivate", (object) this.m_hangTimePrivate);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimeEmergency", (object) this.m_hangTimeEmergency);
            // The Privacy settings also take the station Guid text, the same value used for the
            // password.
            if (this.m_mode != RepeaterModes.Analog)
            {
                XmlElement parent = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Privacy");
                this.m_privacy.Serialize(parent, ((object) this.Guid).ToString());
            }
            if (this.m_mode == RepeaterModes.Digital || this.m_mode == RepeaterModes.Mixed)
            {
                XmlElement xmlElement = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Slot1");
                this.m_slot1.Serialize(xmlElement);
            }
            if (this.m_mode == RepeaterModes.Digital || this.m_mode == RepeaterModes.Mixed)
            {
                XmlElement xmlElement = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Slot2");
                this.m_slot2.Serialize(xmlElement);
            }
            // The early return skips the Analog element for any mode other than Analog or Mixed.
            if (this.m_mode != RepeaterModes.Analog && this.m_mode != RepeaterModes.Mixed)
                return;
            XmlElement xmlElement1 = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Analog");
            this.m_analog.Serialize(xmlElement1);
        }

        /// <summary>
        /// Base attributes are read first. Scalar attributes use the current field values as
        /// defaults, and int.Parse or byte.Parse throws on a malformed value.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            int int32 = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "ConfigVersion", "0"));
            this.m_hostName = XmlHelper.GetAttributeValue((XmlNode) node, "HostName", this.m_hostName);
            this.m_userName = XmlHelper.GetAttributeValue((XmlNode) node, "UserName", this.m_userName);
            // Without a Password attribute the current password is kept. Decrypt needs the same
            // Guid text that Serialize used.
            if (XmlHelper.AttributeExists(node, "Password"))
                this.m_password = DefaultCrypter.Decrypt(((object) this.Guid).ToString(), XmlHelper.GetAttributeValue((XmlNode) node, "Password"));
            this.m_radioId = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "RadioID", this.m_radioId.ToString()));
            this.m_mode = (RepeaterModes) byte.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "Mode", ((byte) this.m_mode).ToString()));
            this.m_keepAliveInterval = TimeSpan.FromSeconds((double) int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "KeepAliveInterval", ((int) this.m_keepAliveInterval.TotalSeconds).ToString())));
            // The seconds go straight into the field. The 15-second minimum enforced by the
            // TxTimeout setter is not applied here.
            this.m_txTimeout = new TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "TXTimeout", ((int) this.m_txTimeout.TotalSeconds).ToString())));
            this.m_hangTimeGroup = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "HangTimeGroup", this.m_hangTimeGroup.ToString()));
            this.m_hangTimePrivate = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "HangTimePrivate", this.m_hangTimePrivate.ToString()));
            this.m_hangTimeEmergency = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "HangTimeEmergency", this.m_hangTimeEmergency.ToString()));
            XmlElement selectSingleNode;
            XmlElement selectSingleNode1;
            XmlElement selectSingleNode2;
            // Privacy is read only when the mode just parsed is not Analog. The mode must
            // therefore be read before this point.
            if (this.m_mode != RepeaterModes.Analog)
            {
                XmlElement xmlElement = node.SelectSingleNode("Privacy") as XmlElement;
                if (xmlElement != null)
                    this.m_privacy.Deserialize(xmlElement, ((object) this.Guid).ToString());
            }
            // Unlike Serialize, slot elements are read whenever they are present, whatever the
            // mode. A slot with no element keeps its current settings.
            selectSingleNode = node.SelectSingleNode("Slot1") as XmlElement;
            if (selectSingleNode != null)
                this.m_slot1.Deserialize(selectSingleNode);
            selectSingleNode1 = node.SelectSingleNode("Slot2") as XmlElement;
            if (selectSingleNode1 != null)
                this.m_slot2.Deserialize(selectSingleNode1);
            selectSingleNode2 = node.SelectSingleNode("Analog") as XmlElement;
            if (selectSingleNode2 != null)
                this.m_analog.Deserialize(selectSingleNode2);
        }

        /// <summary>
        /// The base merge runs first. Slot and audio-path runtime state is copied only when the
        /// source is also a Kairos repeater; each slot merges with the matching slot of the source,
        /// and the audio paths go through the shared StationInfoCommon helper.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            if (!(source is StationInfoKairos stationInfoKairos))
                return;
            this.m_slot1.MergeRuntime((StationInfoCommon) stationInfoKairos.m_slot1);
            this.m_slot2.MergeRuntime((StationInfoCommon) stationInfoKairos.m_slot2);
            this.m_analog.MergeRuntime((StationInfoCommon) stationInfoKairos.m_analog);
            StationInfoCommon.MergeAudioPathRuntime<BelneLin.Status.AudioPath.AudioPathInfo>(this.m_audioPaths, stationInfoKairos.m_audioPaths);
        }

        /// <summary>
        /// Lazily yields one UDP entry for each local port this repeater would use. Nothing is
        /// yielded unless the repeater itself is Used. A slot contributes a port only when that
        /// slot is Used and the port is non-zero, so a port of 0 turns the entry off.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (this.Used)
            {
                // Digital reports Slot1 and Slot2, Analog reports only the analog channel, and
                // Mixed reports all three. Any other mode yields nothing.
                switch (this.Mode)
                {
                    case RepeaterModes.Digital:
                        // The description is built from the Kairos service-type resource, the
                        // station name in single quotes and the formatted slot label. Data ports
                        // get the data service-type resource added at the end.
                        if (this.Slot1.Used && this.Slot1.LocalVoicePort != 0)
                            yield return new UsedPortInfo(this.Slot1.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 1), UsedPortInfo.PortShareModes.None);
                        if (this.Slot1.Used && this.Slot1.LocalDataPort != 0)
                            yield return new UsedPortInfo(this.Slot1.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 1) + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                        if (this.Slot2.Used && this.Slot2.LocalVoicePort != 0)
                            yield return new UsedPortInfo(this.Slot2.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 2), UsedPortInfo.PortShareModes.None);
                        if (this.Slot2.Used && this.Slot2.LocalDataPort != 0)
                            yield return new UsedPortInfo(this.Slot2.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 2) + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                        break;
                    case RepeaterModes.Analog:
                        if (this.Analog.Used && this.Analog.LocalVoicePort != 0)
                        {
                            yield return new UsedPortInfo(this.Analog.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + Resources.Name_Analog, UsedPortInfo.PortShareModes.None);
                        }
                        if (this.Analog.Used && this.Analog.LocalDataPort != 0)
                        {
                            yield return new UsedPortInfo(this.Analog.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + Resources.Name_Analog + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                            break;
                        }
                        break;
                    case RepeaterModes.Mixed:
                        if (this.Slot1.Used && this.Slot1.LocalVoicePort != 0)
                            yield return new UsedPortInfo(this.Slot1.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 1), UsedPortInfo.PortShareModes.None);
                        if (this.Slot1.Used && this.Slot1.LocalDataPort != 0)
                            yield return new UsedPortInfo(this.Slot1.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 1) + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                        if (this.Slot2.Used && this.Slot2.LocalVoicePort != 0)
                            yield return new UsedPortInfo(this.Slot2.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 2), UsedPortInfo.PortShareModes.None);
                        if (this.Slot2.Used && this.Slot2.LocalDataPort != 0)
                            yield return new UsedPortInfo(this.Slot2.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + string.Format(Resources.Name_SlotN, (object) 2) + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                        if (this.Analog.Used && this.Analog.LocalVoicePort != 0)
                        {
                            yield return new UsedPortInfo(this.Analog.LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + Resources.Name_Analog, UsedPortInfo.PortShareModes.None);
                        }
                        if (this.Analog.Used && this.Analog.LocalDataPort != 0)
                        {
                            yield return new UsedPortInfo(this.Analog.LocalDataPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_Kairos + " '" + this.Name + "' " + Resources.Name_Analog + " " + Resources.ServiceType_Data, UsedPortInfo.PortShareModes.None);
                            break;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Settings for one Kairos channel: codec, local and remote voice and data ports, per-slot
    /// privacy keys, radio groups and volume. It also keeps a link to the repeater that owns it.
    /// </summary>
    public class StationInfoKairosSlot : StationInfoCommon
    
    {
        private static int C_VERSION = 1;
        private StationInfoKairos m_repeater;
        private byte m_codecId;
        private int m_localVoicePort = 40000;
        private int m_remoteVoicePort = 40000;
        private int m_localDataPort = 40001;
        private int m_remoteDataPort = 40001;
        private bool m_privacyUsed;
        private int m_privacyKeyId;
        /// <summary>
        /// Per-radio privacy key entries. They are written only while privacy is on, and are
        /// rebuilt by Deserialize only in that case.
        /// </summary>
        private List<PrivacyRadioKeyInfo> m_privacyKeyIdByRadioId = new List<PrivacyRadioKeyInfo>(0);
        private RadioModeConfig m_radioConfig = new RadioModeConfig();
        private VolumeInfo m_volume = new VolumeInfo();

        /// <summary>
        /// Impolite access is switched on here, and Deserialize sets it again after reading
        /// RadioConfig because that element does not carry the flag.
        /// </summary>
        public StationInfoKairosSlot(StationInfoKairos repeater)
        {
            this.m_repeater = repeater;
            this.RadioConfig.AllowImpoliteAccess = true;
        }

        /// <summary>
        /// Właściciel
        /// </summary>
        public StationInfoKairos Owner => this.m_repeater;

        public byte CodecId
        {
            get => this.m_codecId;
            set => this.m_codecId = value;
        }

        public int LocalVoicePort
        {
            get => this.m_localVoicePort;
            set => this.m_localVoicePort = value;
        }

        public int RemoteVoicePort
        {
            get => this.m_remoteVoicePort;
            set => this.m_remoteVoicePort = value;
        }

        public int LocalDataPort
        {
            get => this.m_localDataPort;
            set => this.m_localDataPort = value;
        }

        public int RemoteDataPort
        {
            get => this.m_remoteDataPort;
            set => this.m_remoteDataPort = value;
        }

        public bool PrivacyUsed
        {
            get => this.m_privacyUsed;
            set => this.m_privacyUsed = value;
        }

        public int PrivacyKeyId
        {
            get => this.m_privacyKeyId;
            set => this.m_privacyKeyId = value;
        }

        public List<PrivacyRadioKeyInfo> PrivacyKeyIdByRadioId => this.m_privacyKeyIdByRadioId;

        public RadioModeConfig RadioConfig => this.m_radioConfig;

        public VolumeInfo Volume => this.m_volume;

        /// <summary>
        /// Privacy is written only when this slot is not the owner's Analog slot, found by
        /// reference comparison. The analog channel therefore never has a Privacy element. Within
        /// Privacy, KeyId and the per-radio keys appear only when Used is true.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", (object) StationInfoKairosSlot.C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Codec", (object) this.m_codecId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalVoicePort", (object) this.m_localVoicePort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RemoteVoicePort", (object) this.m_remoteVoicePort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalDataPort", (object) this.m_localDataPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RemoteDataPort", (object) this.m_remoteDataPort);
            if (!object.ReferenceEquals((object) this.m_repeater.Analog, (object) this))
            {
                XmlElement parent = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Privacy");
                // The flag is written as the text that bool.ToString gives. Deserialize reads it
                // back with bool.TryParse, which ignores case.
                XmlHelper.AppendAttribute(node.OwnerDocument, parent, "Used", this.m_privacyUsed.ToString());
                if (this.m_privacyUsed)
                {
                    XmlHelper.AppendAttribute(node.OwnerDocument, parent, "KeyId", (object) this.m_privacyKeyId);
                    if (this.m_privacyKeyIdByRadioId.Count > 0)
                    {
                        foreach (PrivacyRadioKeyInfo byRadioId in this.m_privacyKeyIdByRadioId)
                        {
                            XmlElement xmlElement = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) parent, "KeyIdByRadioId");
                            byRadioId.Serialize(xmlElement);
                        }
                    }
                }
            }
            XmlElement parent1 = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "RadioConfig");
            XmlElement parent2 = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) parent1, "RadioGroups");
            // Each radio group becomes its own RadioGroup element with the ID in a RadioID
            // attribute. TransmitStartAlways is written as a child element, not as an attribute.
            foreach (long radioGroup in this.m_radioConfig.RadioGroups)
            {
                XmlElement xmlElement = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) parent2, "RadioGroup");
                XmlHelper.AppendAttribute(node.OwnerDocument, xmlElement, "RadioID", (object) radioGroup);
            }
            XmlHelper.AppendElement(node.OwnerDocument, parent1, "TransmitStartAlways", (object) this.m_radioConfig.TransmitStartAlways);
            XmlElement parent3 = XmlHelper.AppendElement(node.OwnerDocument, (XmlNode) node, "Volume");
            this.m_volume.Serialize(parent3);
        }

        /// <summary>
        /// Ports and codec default to their current values, and int.Parse or byte.Parse throws on a
        /// malformed number. The Privacy, RadioConfig and Volume sections are each read only when
        /// their element is present.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            int int32 = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "ConfigVersion", "0"));
            this.m_codecId = byte.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "Codec", ((int) this.m_codecId).ToString()));
            this.m_localVoicePort = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "LocalVoicePort", this.m_localVoicePort.ToString()));
            this.m_remoteVoicePort = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "RemoteVoicePort", this.m_remoteVoicePort.ToString()));
            this.m_localDataPort = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "LocalDataPort", this.m_localDataPort.ToString()));
            this.m_remoteDataPort = int.Parse(XmlHelper.GetAttributeValue((XmlNode) node, "RemoteDataPort", this.m_remoteDataPort.ToString()));
            XmlNode xmlNode = node.SelectSingleNode("Privacy");
            if (xmlNode != null)
            {
                // If the text does not parse, TryParse leaves the out field false, so privacy is
                // then treated as off.
                bool.TryParse(XmlHelper.GetAttributeValue(xmlNode, "Used", this.m_privacyUsed.ToString()), out this.m_privacyUsed);
                // With privacy off, the key ID and the per-radio list keep whatever they already
                // held.
                if (this.m_privacyUsed)
                {
                    // A KeyId that does not parse sets the key ID to 0.
                    int.TryParse(XmlHelper.GetAttributeValue(xmlNode, "KeyId", this.m_privacyKeyId.ToString()), out this.m_privacyKeyId);
                    this.m_privacyKeyIdByRadioId.Clear();
                    foreach (XmlNode selectNode in xmlNode.SelectNodes("KeyIdByRadioId"))
                    {
                        if (selectNode is XmlElement)
                        {
                            // An entry whose constructor throws is skipped without error, so the
                            // rebuilt list may hold fewer entries than the XML.
                            try
                            {
                                this.m_privacyKeyIdByRadioId.Add(new PrivacyRadioKeyInfo(selectNode as XmlElement));
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            if (node.SelectSingleNode(nameof (RadioConfig)) is XmlElement xmlElement1)
            {
                // RadioGroups is always replaced when RadioConfig is present. If the RadioGroups
                // child is missing, the result is an empty array, not the old groups.
                List<long> longList = new List<long>();
                XmlElement selectSingleNode = (XmlElement) xmlElement1.SelectSingleNode("RadioGroups");
                if (selectSingleNode != null)
                {
                    foreach (XmlElement selectNode in selectSingleNode.SelectNodes("RadioGroup"))
                        longList.Add(long.Parse(XmlHelper.GetAttributeValue((XmlNode) selectNode, "RadioID")));
                }
                this.m_radioConfig.RadioGroups = longList.ToArray();
                this.m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean((XmlNode) xmlElement1, "TransmitStartAlways", this.m_radioConfig.TransmitStartAlways);
                this.m_radioConfig.AllowImpoliteAccess = true;
            }
            XmlElement node1 = node.SelectSingleNode("Volume") as XmlElement;
            if (node1 == null)
                return;
            this.m_volume.Deserialize(node1);
        }

        /// <summary>
        /// After the base merge, volume and radio-config runtime state are taken from the source
        /// only when it is also a slot.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            if (!(source is StationInfoKairosSlot stationInfoKairosSlot))
                return;
            this.m_volume.Update(stationInfoKairosSlot.Volume);
            this.m_radioConfig.MergeRuntime(stationInfoKairosSlot.m_radioConfig);
        }
    }
    
    /// <summary>
    /// Settings for a TETRA data service: local interface, data port, data ISSI, pass number and a
    /// confirmed-call flag, all stored as attributes on one element.
    /// </summary>
    public class StationInfoTetraDataService : StationInfoCommon
    {
        public string LocalInterface { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to 1 and is saved as an unsigned attribute.
        /// </summary>
        public uint DataISSI { get; set; } = 1;

        public bool DataCallConfirmed { get; set; } = true;

        public StationInfoTetraDataService()
        {
        }

        
        public int LocalDataPort { get; set; }

        public uint DataPassNumber { get; set; }

        /// <summary>
        /// Unlike the other classes here, this does not call base.Serialize. It writes Guid and
        /// Used itself, followed by its own properties, with each attribute named after its
        /// property.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(Guid), ((object) this.Guid).ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(Used), ((object) this.Used).ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(LocalInterface), this.LocalInterface);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(LocalDataPort), (object) this.LocalDataPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(DataISSI), (object) this.DataISSI);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(DataPassNumber), (object) this.DataPassNumber);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(DataCallConfirmed), (object) this.DataCallConfirmed);
        }

        /// <summary>
        /// Each value is read with a TryGet helper or a defaulted read that falls back to the
        /// current property value. The attributes that Serialize writes therefore round-trip, and a
        /// missing attribute leaves its property unchanged.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            this.Guid = XmlHelper.TryGetAttributeGuid(node, nameof(Guid), this.Guid);
            this.Used = XmlHelper.TryGetAttributeBoolean(node, nameof(Used), this.Used);
            this.LocalInterface = XmlHelper.GetAttributeValue((XmlNode) node, nameof(LocalInterface), this.LocalInterface);
            this.LocalDataPort = XmlHelper.TryGetAttributeInt(node, nameof(LocalDataPort), this.LocalDataPort);
            this.DataISSI = XmlHelper.TryGetAttributeUInt(node, nameof(DataISSI), this.DataISSI);
            this.DataPassNumber = XmlHelper.TryGetAttributeUInt(node, nameof(DataPassNumber), this.DataPassNumber);
            this.DataCallConfirmed = XmlHelper.TryGetAttributeBoolean(node, nameof(DataCallConfirmed), this.DataCallConfirmed);
        }
    }
}
