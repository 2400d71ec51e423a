/*
 * Holds the settings of one repeater station and moves them between memory and three forms: XML
 * attributes and child elements, a short binary form, and a full binary form. Each reader reads
 * exactly what its writer wrote, in the same order, so a field added to one must be added to the
 * other at the same position. The system type decides which slot lists are written, read and
 * compared: Slots for IPSite and ERDM, LocalSlots for IPSite only, AudioPaths for every other
 * mode. CopyFrom clones through the short binary form, MergeRuntime pulls state from another
 * instance, GetUsedPorts reports the ports this station occupies, and EqualsContent compares
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Net.Sockets;

using BelneLin.Common;
using BelneLin.Properties;
using BelneLin.Status.RuleFilter;

namespace BelneLin.Status
{
    /// <summary>
    /// Информация о репитере Motorola MotoTRBO
    /// </summary>
    public class StationInfoMototrboRepeater : StationInfoCommon
    {
        #region Variables
        /// <summary>
        /// Default host, kept until a setter or a reader replaces it. XML stores it as "IPAddress".
        /// The full binary form writes it only when it is not blank, and when the flag is false
        /// DeserializeFull leaves the current value in place.
        /// </summary>
        private string m_hostName = "192.168.0.100";

        /// <summary>
        /// Remote port, written as "Port" in XML and in both binary forms.
        /// </summary>
        private int m_port = 50000;
        /// <summary>
        /// Local UDP port reported by GetUsedPorts. A value of zero means no local port is
        /// reported. It has no PersistenceData attribute but is still written in XML and in both
        /// binary forms.
        /// </summary>
        private int m_localPort = 50000;

        /// <summary>
        /// Peer identifier, written in all three forms, so CopyFrom carries it.
        /// </summary>
        private uint m_peerId = 100;

        /// <summary>
        /// Radio identifier, written in XML and in the full binary form only; the short binary form
        /// skips it, so CopyFrom leaves the target's value unchanged.
        /// </summary>
        private int m_radioId = 64250;

        /// <summary>
        /// XML keeps this key encrypted with the instance Guid string, while both binary forms
        /// write it as it is held in memory. The full form writes it only when it is not blank.
        /// </summary>
        private string m_authKey = String.Empty;

        /// <summary>
        /// Kept for voice over the wireline link. Only the "MNISVoice" attribute and EqualsContent
        /// use it here.
        /// </summary>
        private bool m_wirelineVoice = false;
        /// <summary>
        /// Gates the data gateway and mobility service: their XML elements are written and read,
        /// and their ports reported, only while this is true.
        /// </summary>
        private bool m_wirelineData = false;

        private bool m_controlRCM = false;
        
        /// <summary>
        /// Chooses which slot lists are serialized and compared. The short binary form stores it as
        /// a byte, the full form as an int, and XML as the int "Mode".
        /// </summary>
        private SystemTypes m_systemType = SystemTypes.IPSite;
        private string m_systemName = String.Empty;

        /// <summary>
        /// Null means no version is set. XML writes null as an empty attribute, and reading it back
        /// gives null again; the value "*" also reads back as null.
        /// </summary>
        private UInt16? m_protocolVersion = null;
        private Byte? m_wlProtocolVersion = null;

        /// <summary>
        /// The hang timers and the preamble time are copied as given, with no range check in either
        /// direction.
        /// </summary>
        private int m_hangTimeGroup = 3000; // В миллисекундах
        private int m_hangTimePrivate = 4000; // В миллисекундах
        private int m_hangTimeEmergency = 4000; // В миллисекундах

        private int m_preambleTime = 120; // В миллисекундах

        /// <summary>
        /// Sixty seconds by default. The TxTimeout setter enforces a 15 second minimum, but the XML
        /// reader writes this field directly and so bypasses it.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);

        private bool m_controlSessionStart = false;
        private bool m_impoliteChannelAccess = false;

        /// <summary>
        /// Assigned only here and never replaced, so callers and readers work on this same
        /// instance. It is serialized with the Guid string as an extra argument.
        /// </summary>
        private PrivacyInfo m_privacy = new PrivacyInfo();

        private bool m_allowPhoneSystem = true;

        private bool m_allowCSBKData = false;
        private bool m_interruptModeDmr = false;

        /// <summary>
        /// Настройки на слот в режиме IPSite
        /// </summary>
        private List<StationInfoMototrboSlot> m_slots = new List<StationInfoMototrboSlot>();

        /// <summary>
        /// Настройки локальной коммутации
        /// </summary>
        private List<StationInfoMototrboSlot> m_localSlots = new List<StationInfoMototrboSlot>();

        /// <summary>
        /// Настройки на трансломатор в режиме Capacity plus или LTR
        /// </summary>
        private List<StationInfoMototrboSlot> m_audioPaths = new List<StationInfoMototrboSlot>();

        /// <summary>
        /// Starts unused. XML writes and reads it only while m_wirelineData is true, and the full
        /// binary form always writes it.
        /// </summary>
        private StationInfoMototrboMNIS m_dataGateway = new StationInfoMototrboMNIS() { Used = false };

        /// <summary>
        /// Starts unused. Follows the same rules as the data gateway, except that the full binary
        /// form uses its plain Serialize and Deserialize.
        /// </summary>
        private StationInfoMototrboDDMS m_notifier = new StationInfoMototrboDDMS() { Used = false };

        private uint m_snmpID = 1;

        private bool m_allowSaveRCM = false;

        private bool m_allowSyncUndetect = true;

        private int m_blackoutThreshold = 5;
        #endregion

        #region Constants
        /// <summary>
        /// Written as "ConfigVersion". The XML reader treats a missing attribute as 0 and reads
        /// ControlSessionStart and ImpoliteChannelAccess only from version 1 on.
        /// </summary>
        private static int C_VERSION = 1;
        #endregion

        /// <summary>
        /// Seeds the two slots with ids 0 and 1, the same two-slot shape the XML reader pads an
        /// empty or one-slot list to.
        /// </summary>
        public StationInfoMototrboRepeater()
        {
            m_slots.Add(new StationInfoMototrboSlot() { SlotId = 0 });
            m_slots.Add(new StationInfoMototrboSlot() { SlotId = 1 });
        }

        [PersistenceData]
        public string HostName
        {
            get
            {
                return m_hostName;
            }

            set
            {
                m_hostName = value;
            }
        }

        [PersistenceData]
        public int Port
        {
            get
            {
                return m_port;
            }

            set
            {
                m_port = value;
            }
        }
        
        /// <summary>
        /// LocalPort has no PersistenceData attribute, yet Serialize and Deserialize still read and
        /// write it.
        /// </summary>
        public int LocalPort
        {
            get
            {
                return m_localPort;
            }

            set
            {
                m_localPort = value;
            }
        }

        [PersistenceData]
        public uint PeerId
        {
            get
            {
                return m_peerId;
            }

            set
            {
                m_peerId = value;
            }
        }

        [PersistenceData]
        public int RadioID
        {
            get
            {
                return m_radioId;
            }

            set
            {
                m_radioId = value;
            }
        }

        [PersistenceData]
        public string AuthKey
        {
            get
            {
                return m_authKey;
            }

            set
            {
                m_authKey = value;
            }
        }

        public bool WirelineVoice
        {
            get
            {
                return m_wirelineVoice;
            }

            set
            {
                m_wirelineVoice = value;
            }
        }

        public bool WirelineData
        {
            get
            {
                return m_wirelineData;
            }

            set
            {
                m_wirelineData = value;
            }
        }

        [PersistenceData]
        public bool ControlRCM
        {
            get
            {
                return m_controlRCM;
            }

            set
            {
                m_controlRCM = value;
            }
        }

        [PersistenceData]
        public SystemTypes SystemType
        {
            get
            {
                return m_systemType;
            }

            set
            {
                m_systemType = value;
            }
        }

        [PersistenceData]
        public string SystemName
        {
            get
            {
                return m_systemName;
            }

            set
            {
                m_systemName = value;
            }
        }


        public UInt16? ProtocolVersion
        {
            get
            {
                return m_protocolVersion;
            }

            set
            {
                m_protocolVersion = value;
            }
        }

        public byte? WlProtocolVersion
        {
            get
            {
                return m_wlProtocolVersion;
            }

            set
            {
                m_wlProtocolVersion = value;
            }
        }

        /// <summary>
        /// Таймер удержания (группа)
        /// </summary>
        [PersistenceData]
        public int HangTimeGroup
        {
            get
            {
                return m_hangTimeGroup;
            }

            set
            {
                m_hangTimeGroup = value;
            }
        }

        /// <summary>
        /// Таймер удержания (индивидуальный)
        /// </summary>
        [PersistenceData]
        public int HangTimePrivate
        {
            get
            {
                return m_hangTimePrivate;
            }

            set
            {
                m_hangTimePrivate = value;
            }
        }

        /// <summary>
        /// Таймер удержания (аварийный)
        /// </summary>
        [PersistenceData]
        public int HangTimeEmergency
        {
            get
            {
                return m_hangTimeEmergency;
            }

            set
            {
                m_hangTimeEmergency = value;
            }
        }

        /// <summary>
        /// Таймер преамбулы
        /// </summary>
        [PersistenceData]
        public int PreambleTime
        {
            get
            {
                return m_preambleTime;
            }

            set
            {
                m_preambleTime = value;
            }
        }

        /// <summary>
        /// Every writer except the XML reader goes through this setter, so the 15 second minimum
        /// applies to them.
        /// </summary>
        public TimeSpan TxTimeout
        {
            get
            {
                return m_txTimeout;
            }

            // Nonzero values under 15 seconds are raised to 15 and zero is kept. For example, 10 s
            // becomes 15 s, 0 stays 0 and 20 s stays 20 s. A negative span is also under 15 and
            // becomes 15 s.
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
        /// Read-only reference to the single m_privacy instance; its contents change only through
        /// the readers or through the returned object.
        /// </summary>
        public PrivacyInfo Privacy
        {
            get
            {
                return m_privacy;
            }
        }
        
        /// <summary>
        /// Управление установкой соединения
        /// </summary>
        [PersistenceData]
        public bool ControlSessionStart
        {
            get
            {
                return m_controlSessionStart;
            }

            set
            {
                m_controlSessionStart = value;
            }
        }

        /// <summary>
        /// Невежливый доступ к каналу
        /// </summary>
        [PersistenceData]
        public bool ImpoliteChannelAccess
        {
            get
            {
                return m_impoliteChannelAccess;
            }

            set
            {
                m_impoliteChannelAccess = value;
            }
        }

        /// <summary>
        /// Разрешать выход в часть с выделенной телефонной станцией
        /// </summary>
        [PersistenceData]
        public bool AllowPhoneSystem
        {
            get
            {
                return m_allowPhoneSystem;
            }

            set
            {
                m_allowPhoneSystem = value;
            }
        }

        /// <summary>
        /// Разрешить использование CSBKDataIndirect
        /// </summary>
        [PersistenceData]
        public bool AllowCSBKData
        {
            get
            {
                return m_allowCSBKData;
            }

            set
            {
                m_allowCSBKData = value;
            }
        }

        /// <summary>
        /// Прерывание передачи реализуется через PDU DMR. Если false - MSI
        /// </summary>
        public bool InterruptModeDMR
        {
            get
            {
                return m_interruptModeDmr;
            }

            set
            {
                m_interruptModeDmr = value;
            }
        }

        /// <summary>
        /// Слоты в режиме IPSite
        /// </summary>
        public List<StationInfoMototrboSlot> Slots
        {
            // Returns the live list rather than a copy, so changes a caller makes show up directly
            // in serialization and comparison.
            get
            {
                return m_slots;
            }
        }

        /// <summary>
        /// Слоты локальной коммутации
        /// </summary>
        public List<StationInfoMototrboSlot> LocalSlots
        {
            get
            {
                return m_localSlots;
            }
        }

        /// <summary>
        /// Настройки на трансломатор в режиме Capacity plus или LTR
        /// </summary>
        public List<StationInfoMototrboSlot> AudioPaths
        {
            get
            {
                return m_audioPaths;
            }
        }

        /// <summary>
        /// Шлюз прозрачных данных
        /// </summary>
        [PersistenceData]
        public StationInfoMototrboMNIS DataGateway
        {
            get
            {
                return m_dataGateway;
            }
        }

        /// <summary>
        /// Сервер мобильности (новое имя для DDMS)
        /// </summary>
        [PersistenceData]
        public StationInfoMototrboDDMS Notifier
        {
            get
            {
                return m_notifier;
            }
        }

        /// <summary>
        /// ID репитера для SNMP
        /// </summary>
        [PersistenceData]
        public uint SnmpID
        {
            get
            {
                return m_snmpID;
            }

            set
            {
                m_snmpID = value;
            }
        }

        /// <summary>
        /// Разрешить использовать RCM сообщения для сохранения состояний
        /// </summary>
        [PersistenceData]
        public bool AllowSaveRCM
        {
            get
            {
                return m_allowSaveRCM;
            }

            set
            {
                m_allowSaveRCM = value;
            }
        }

        /// <summary>
        /// Разрешить автоматическую синхронизацию состояния потери абонента
        /// </summary>
        [PersistenceData]
        public bool AllowSyncUndetect
        {
            get
            {
                return m_allowSyncUndetect;
            }

            set
            {
                m_allowSyncUndetect = value;
            }
        }

        /// <summary>
        /// Потеря связи длящаяся менее T секунд не оказывает влияние на доступность репитера
        /// </summary>
        [PersistenceData]
        public int BlackoutThreshold
        {
            get
            {
                return m_blackoutThreshold;
            }

            set
            {
                m_blackoutThreshold = value;
            }
        }

        /// <summary>
        /// Политика фильтрации данных
        /// </summary>
        [PersistenceData]
        public PersistanceFilterConfig PersistanceRuleConfig
        {
            get
            {
                return m_persistanceRuleConfig;
            }
            set
            {
                m_persistanceRuleConfig = value;
            }
        }




        /// <summary>
        /// The property setter accepts null. The full binary writer and EqualsContent check for
        /// null before using it.
        /// </summary>
        private PersistanceFilterConfig m_persistanceRuleConfig = new PersistanceFilterConfig();

        /// <summary>
        /// Сериализация в XML
        /// </summary>
        public override void Serialize(System.Xml.XmlElement node)
        {
            // The base class writes its common attributes first. This method then appends its own
            // attributes and child elements to the same element.
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PeerID", m_peerId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
            // The key is encrypted with this.Guid as text, so only an instance with the same Guid
            // string can decrypt it in Deserialize.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AuthKey", DefaultCrypter.Encrypt(this.Guid.ToString(), m_authKey));
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "MNISVoice", m_wirelineVoice);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "MNISData", m_wirelineData);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ControlRCM", m_controlRCM);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_systemType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
            // An empty attribute stands for "no version". Deserialize turns an empty, blank or "*"
            // value back into null.
            if (m_protocolVersion.HasValue)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "ProtocolVersion", m_protocolVersion.Value);
            }
            else
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "ProtocolVersion", String.Empty);
            }
            if (m_wlProtocolVersion.HasValue)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "WlProtocolVersion", m_wlProtocolVersion.Value);
            }
            else
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "WlProtocolVersion", String.Empty);
            }
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimeGroup", m_hangTimeGroup);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimePrivate", m_hangTimePrivate);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimeEmergency", m_hangTimeEmergency);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PreambleTime", m_preambleTime);
            // Stored as whole seconds, with the fraction cut off: 90.7 s is written as 90. The
            // full binary form stores ticks and keeps the fraction.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ControlSessionStart", m_controlSessionStart);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ImpoliteChannelAccess", m_impoliteChannelAccess);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowPhoneSystem", m_allowPhoneSystem);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowCSBKData", m_allowCSBKData);
            // Written as text. Deserialize upper-cases the value, so "dmr" also reads as true; a
            // missing value or any other text reads as MSI, that is false.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "InterruptMode", m_interruptModeDmr ? "DMR" : "MSI");

            {
                // The Privacy element is always written, whatever the mode.
                XmlElement el = XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");

                m_privacy.Serialize(el, this.Guid.ToString());
            }

            // Writes at most the first two slots. With three entries in m_slots, the loop stops
            // after writing the second, when cnt reaches 2.
            if (m_systemType == SystemTypes.IPSite || m_systemType == SystemTypes.ERDM)
            {
                XmlElement slotsElement = XmlHelper.AppendElement(node.OwnerDocument, node, "Slots");
                int cnt = 0;
                foreach (StationInfoMototrboSlot slot in m_slots)
                {
                    XmlElement slotElement = XmlHelper.AppendElement(node.OwnerDocument, slotsElement, "Slot");
                    slotsElement.AppendChild(slotElement);
                    slot.Serialize(slotElement);

                    cnt++;

                    if (cnt >= 2)
                        break;
                }
            }

            // LocalSlots is written only in IPSite mode, with every entry in the list.
            if (m_systemType == SystemTypes.IPSite)
            {
                XmlElement slotsElement2 = XmlHelper.AppendElement(node.OwnerDocument, node, "LocalSlots");
                foreach (StationInfoMototrboSlot slot in m_localSlots)
                {
                    XmlElement slotElement = XmlHelper.AppendElement(node.OwnerDocument, slotsElement2, "Slot");
                    slotsElement2.AppendChild(slotElement);
                    slot.Serialize(slotElement);
                }
            }

            // Every mode other than IPSite and ERDM uses audio paths instead of slots.
            if (m_systemType != SystemTypes.IPSite && m_systemType != SystemTypes.ERDM)
            {
                System.Xml.XmlElement xmlAudioPathsElement = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
                // Each path's Name is cleared on the live object before it is written, so calling
                // Serialize also changes this instance's m_audioPaths.
                foreach (StationInfoMototrboSlot audioPath in m_audioPaths)
                {
                    //Для обратной совместимости
                    audioPath.Name = String.Empty;

                    System.Xml.XmlElement xmlAudioPathElement = XmlHelper.AppendElement(xmlAudioPathsElement.OwnerDocument, xmlAudioPathsElement, "AudioPath");
                    audioPath.Serialize(xmlAudioPathElement);
                }
            }

            // When wireline data is off, neither the gateway nor the mobility service element is
            // written. Deserialize then leaves the in-memory objects as they were.
            if (m_wirelineData)
            {
                XmlElement datagwElement = XmlHelper.AppendElement(node.OwnerDocument, node, "DataGateway");
                m_dataGateway.Serialize(datagwElement);
            }

            if (m_wirelineData)
            {
                System.Xml.XmlElement ddmsElement = XmlHelper.AppendElement(node.OwnerDocument, node, "MobilityService");
                m_notifier.Serialize(ddmsElement);
            }

            // These attributes are appended after the child elements. Attribute order does not
            // affect how Deserialize finds them, since it looks them up by name.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SnmpID", m_snmpID);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowSaveRCM", m_allowSaveRCM);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowSyncUndetect", m_allowSyncUndetect);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "BlackoutThreshold", m_blackoutThreshold);

            {
                // The filter configuration saves itself into its own "DataFiltering" child
                // element.
                System.Xml.XmlElement el = XmlHelper.AppendElement(node.OwnerDocument, node, "DataFiltering");
                m_persistanceRuleConfig.Save(el); 
            }
        }

        /// <summary>
        /// Reverses Serialize. Most attributes are read with the field's current value as the
        /// default, so a missing attribute keeps what the instance already holds, which on a fresh
        /// instance means the constructor defaults. A malformed number or boolean makes Parse
        /// throw; fields read before that point are already overwritten.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            // Runs first, so whatever base.Deserialize sets on the instance, including anything it
            // does to the Guid, is in place before the AuthKey below is decrypted with this.Guid.
            base.Deserialize(node);
            // A missing attribute counts as version 0, which skips the version 1 fields below.
            int configVersion = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
            m_peerId = uint.Parse(XmlHelper.GetAttributeValue(node, "PeerID", m_peerId.ToString()));
            m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
            m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
            m_authKey = DefaultCrypter.Decrypt(this.Guid.ToString(), XmlHelper.GetAttributeValue(node, "AuthKey"));
            m_hostName = XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
            m_port = int.Parse(XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
            m_wirelineVoice = bool.Parse(XmlHelper.GetAttributeValue(node, "MNISVoice", m_wirelineVoice.ToString()));
            m_wirelineData = bool.Parse(XmlHelper.GetAttributeValue(node, "MNISData", m_wirelineData.ToString()));
            m_controlRCM = bool.Parse(XmlHelper.GetAttributeValue(node, "ControlRCM", m_controlRCM.ToString()));
            // Mode is read only when present, otherwise the current mode is kept. It has to be
            // known before the slot sections, because it limits and selects them.
            if (node.HasAttribute("Mode"))
            {
                m_systemType = (SystemTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
            }
            m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
            // Reset to null before parsing so that a missing, blank or "*" attribute clears any
            // earlier value. A number above 65535 makes UInt16.Parse throw.
            m_protocolVersion = null;
            if (node.HasAttribute("ProtocolVersion"))
            {
                String protocolVersionRaw = XmlHelper.GetAttributeValue(node, "ProtocolVersion", String.Empty);
                if (!String.IsNullOrWhiteSpace(protocolVersionRaw) && protocolVersionRaw != "*")
                {
                    m_protocolVersion = UInt16.Parse(protocolVersionRaw);
                }
            }
            // Same rule as ProtocolVersion, but the value must fit a byte, so anything above 255
            // throws.
            m_wlProtocolVersion = null;
            if (node.HasAttribute("WlProtocolVersion"))
            {
                String wlProtocolVersionRaw = XmlHelper.GetAttributeValue(node, "WlProtocolVersion", String.Empty);
                if (!String.IsNullOrWhiteSpace(wlProtocolVersionRaw) && wlProtocolVersionRaw != "*")
                {
                    m_wlProtocolVersion = byte.Parse(wlProtocolVersionRaw);
                }
            }
            m_hangTimeGroup = int.Parse(XmlHelper.GetAttributeValue(node, "HangTimeGroup", m_hangTimeGroup.ToString()));
            m_hangTimePrivate = int.Parse(XmlHelper.GetAttributeValue(node, "HangTimePrivate", m_hangTimePrivate.ToString()));
            m_hangTimeEmergency = int.Parse(XmlHelper.GetAttributeValue(node, "HangTimeEmergency", m_hangTimeEmergency.ToString()));
            m_preambleTime = int.Parse(XmlHelper.GetAttributeValue(node, "PreambleTime", m_preambleTime.ToString()));
            // Seconds are assigned to the field directly, without the setter's 15 second minimum,
            // so "5" gives a 5 second timeout.
            m_txTimeout = new TimeSpan(0, 0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));

            // These two attributes are taken only from version 1 documents; older ones keep the
            // current values.
            if (configVersion >= 1)
            {
                m_controlSessionStart = bool.Parse(XmlHelper.GetAttributeValue(node, "ControlSessionStart", m_controlSessionStart.ToString()));
                m_impoliteChannelAccess = bool.Parse(XmlHelper.GetAttributeValue(node, "ImpoliteChannelAccess", m_impoliteChannelAccess.ToString()));
            }

            m_allowPhoneSystem = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowPhoneSystem", m_allowPhoneSystem.ToString()));
            m_allowCSBKData = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowCSBKData", m_allowCSBKData.ToString()));
            m_interruptModeDmr = XmlHelper.GetAttributeValue(node, "InterruptMode", "MSI").ToUpper() == "DMR";

            {
                // When the document has no Privacy element, the current privacy settings stay as
                // they are.
                XmlElement privacyElement = node.SelectSingleNode("Privacy") as XmlElement;
                if (privacyElement != null)
                {
                    m_privacy.Deserialize(privacyElement, this.Guid.ToString());
                }
            }

            // Slots are always cleared, even when the document has no Slots element; the padding
            // below then restores two default slots.
            m_slots.Clear();

            XmlNode slotsElement = node.SelectSingleNode("Slots");
            if (slotsElement != null)
            {
                int i = 0;
                foreach (XmlNode node1 in slotsElement.ChildNodes)
                {
                    if (node1 is XmlElement && node1.Name == "Slot")
                    {
                        StationInfoMototrboSlot slot = new StationInfoMototrboSlot();
                        // The id follows the element's position among Slot elements, alternating
                        // 0, 1, 0, 1. It is set before slot.Deserialize runs, which may then
                        // overwrite it.
                        slot.SlotId = (byte)(i % 2);
                        // A slot that fails to parse is still added in whatever state its
                        // Deserialize left it, and the error is swallowed.
                        try
                        {
                            slot.Deserialize(node1 as XmlElement);
                        }
                        catch
                        { }

                        m_slots.Add(slot);

                        i++;

                        // In IPSite and ERDM modes reading stops after two slots, matching
                        // Serialize; other modes keep every Slot element.
                        if (m_systemType == SystemTypes.IPSite || m_systemType == SystemTypes.ERDM)
                        {
                            if (i >= 2)
                                break;
                        }
                    }
                }
            }

            // Если слоты не попали в xml, то заполним принудительно
            if (m_slots.Count == 0)
                m_slots.Add(new StationInfoMototrboSlot() { SlotId = 0 });

            // This pads the list to two. No slots gives ids 0 and 1. One slot always gets a second
            // slot with id 1, whatever id the first slot has.
            if (m_slots.Count == 1)
                m_slots.Add(new StationInfoMototrboSlot() { SlotId = 1 });

            // Local slots are cleared for every mode but refilled only in IPSite, so other modes
            // end up with an empty list.
            m_localSlots.Clear();

            if (m_systemType == SystemTypes.IPSite)
            {
                XmlNode localSlotsElement = node.SelectSingleNode("LocalSlots");
                if (localSlotsElement != null)
                {
                    foreach(XmlNode slotNode in localSlotsElement.ChildNodes)
                    {
                        if (slotNode is XmlElement && slotNode.Name == "Slot")
                        {
                            // Unlike the main slots, local slots get no position-based id, and a
                            // parse failure is swallowed here as well.
                            StationInfoMototrboSlot slot = new StationInfoMototrboSlot();
                            try
                            {
                                slot.Deserialize(slotNode as XmlElement);
                            }
                            catch
                            { }

                            m_localSlots.Add(slot);
                        }
                    }
                }
            }

            // The audio path list is replaced only when an AudioPaths element exists; without one
            // the current list is kept.
            System.Xml.XmlElement xmlAudioPathsElement = (XmlElement)node.SelectSingleNode("AudioPaths");
            if (xmlAudioPathsElement != null)
            {
                m_audioPaths.Clear();
                foreach (System.Xml.XmlElement dataElement in xmlAudioPathsElement.SelectNodes("AudioPath"))
                {
                    StationInfoMototrboSlot audioPath = new StationInfoMototrboSlot();
                    // Unlike slots, a failure here is not caught. After reading, the path's Name
                    // is cleared. A key id that is nonzero but has an algorithm part of 0 is
                    // replaced by the FullId of the key with that KeyId in m_privacy.PrivacyKeys,
                    // or by 0 if there is none. That lookup depends on Privacy being read earlier.
                    audioPath.Deserialize(dataElement);
                    //Для обратной совместимости
                    audioPath.Name = string.Empty;

                    //Старый способ хранения идентификаторов ключа шифрования
                    if (audioPath.PrivacyKeyId != 0 && (byte)PrivacyKeyInfo.GetAlgId(audioPath.PrivacyKeyId) == 0)
                    {
                        //Ищем ключ шифрования с нужным идентификатором
                        audioPath.PrivacyKeyId = m_privacy.PrivacyKeys.Find((k) => k.KeyId == audioPath.PrivacyKeyId)?.FullId ?? 0;
                    }

                    m_audioPaths.Add(audioPath);
                }
            }

            // While wireline data is on, a missing element marks the gateway unused instead of
            // leaving its old settings active. While it is off, the gateway is not touched.
            if (m_wirelineData)
            {
                XmlElement datagwElement = node.SelectSingleNode("DataGateway") as XmlElement;
                if (datagwElement != null)
                    m_dataGateway.Deserialize(datagwElement);
                else
                    m_dataGateway.Used = false;
            }

            // The mobility service follows the same rule as the data gateway, using the
            // "MobilityService" element.
            if (m_wirelineData)
            {
                System.Xml.XmlElement ddmsElement = node.SelectSingleNode("MobilityService") as XmlElement;
                if (ddmsElement != null)
                    m_notifier.Deserialize(ddmsElement);
                else
                    m_notifier.Used = false;
            }

            // Trailing attributes again fall back to the current values when absent.
            m_snmpID = uint.Parse(XmlHelper.GetAttributeValue(node, "SnmpID", m_snmpID.ToString()));

            m_allowSaveRCM = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowSaveRCM", m_allowSaveRCM.ToString()));
            m_allowSyncUndetect = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowSyncUndetect", m_allowSyncUndetect.ToString()));
            m_blackoutThreshold = int.Parse(XmlHelper.GetAttributeValue(node, "BlackoutThreshold", m_blackoutThreshold.ToString()));

            {
                // Filtering rules are loaded only when the element exists; otherwise the current
                // configuration object is kept.
                XmlElement el = node.SelectSingleNode("DataFiltering") as XmlElement;
                if (el != null)
                {
                    m_persistanceRuleConfig.Load(el);
                }
            }
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            // Short binary form: base fields, then peer id, local port, key, host, port, mode as a
            // byte, privacy and slots. Deserialize(BinaryReader) reads them in the same order, and
            // CopyFrom relies on exactly this set of fields.
            base.Serialize(writer);
            writer.Write(m_peerId);
            writer.Write(m_localPort);
            writer.Write(m_authKey);
            writer.Write(m_hostName);
            writer.Write(m_port);
            writer.Write((byte)this.m_systemType);
            m_privacy.Serialize(writer, Guid.ToString());

            // The slot list is wrapped in SerializableCollection, which handles the count and the
            // items.
            SerializableCollection<StationInfoMototrboSlot> coll1 = new SerializableCollection<StationInfoMototrboSlot>(m_slots);
            coll1.Serialize(writer);
        }

        /// <summary>
        /// Full binary form that writes every field. Optional strings and nullable values are each
        /// preceded by a boolean presence flag, and lists by a presence flag and then a count.
        /// DeserializeFull must read in the same order. For example, a blank system name writes
        /// false and no string.
        /// </summary>
        public void SerializeFull(System.IO.BinaryWriter writer)
        {
            //StationInfoCommon
            base.Serialize(writer);

            //Проверка наличия переменной
            writer.Write(!String.IsNullOrWhiteSpace(m_hostName));
            if (!String.IsNullOrWhiteSpace(m_hostName))
            {
                writer.Write(m_hostName);
            }
            writer.Write(m_port);
            writer.Write(m_localPort);
            writer.Write(m_peerId);
            writer.Write(m_radioId);
            //Проверка наличия переменной
            writer.Write(!String.IsNullOrWhiteSpace(m_authKey));
            if (!String.IsNullOrWhiteSpace(m_authKey))
            {
                writer.Write(m_authKey);
            }
            writer.Write(m_wirelineVoice);
            writer.Write(m_wirelineData);
            writer.Write(m_controlRCM);
            writer.Write((int)m_systemType);
            writer.Write(!String.IsNullOrWhiteSpace(m_systemName));
            if (!String.IsNullOrWhiteSpace(m_systemName))
            {
                writer.Write(m_systemName);
            }
            writer.Write(m_protocolVersion.HasValue);
            if (m_protocolVersion.HasValue)
            {
                writer.Write(m_protocolVersion.Value);
            }
            writer.Write(m_wlProtocolVersion.HasValue);
            if (m_wlProtocolVersion.HasValue)
            {
                writer.Write(m_wlProtocolVersion.Value);
            }
            writer.Write(m_hangTimeGroup);
            writer.Write(m_hangTimePrivate);
            writer.Write(m_hangTimeEmergency);
            writer.Write(m_preambleTime);
            // Ticks keep fractions of a second, unlike the whole seconds stored in XML.
            writer.Write(m_txTimeout.Ticks);
            // Privacy returns m_privacy, which is assigned only at initialization, so this flag is
            // written as true.
            writer.Write(Privacy != null);
            if (Privacy != null) {
                Privacy.Serialize(writer, Guid.ToString());
            }
            writer.Write(m_controlSessionStart);
            writer.Write(m_impoliteChannelAccess);
            writer.Write(m_allowPhoneSystem);
            writer.Write(m_allowCSBKData);
            writer.Write(m_interruptModeDmr);

            // Each list is written as a presence flag, a count, and then each item's full form in
            // list order.
            writer.Write(m_slots != null);
            if (m_slots != null)
            {
                writer.Write(m_slots.Count);
                foreach (StationInfoMototrboSlot slot in m_slots)
                {
                    slot.SerializeFull(writer);
                }
            }

            writer.Write(m_localSlots != null);
            if (m_localSlots != null)
            {
                writer.Write(m_localSlots.Count);
                foreach (StationInfoMototrboSlot slot in m_localSlots)
                {
                    slot.SerializeFull(writer);
                }
            }

            writer.Write(m_audioPaths != null);
            if (m_audioPaths != null)
            {
                writer.Write(m_audioPaths.Count);
                foreach (StationInfoMototrboSlot audioPath in m_audioPaths)
                {
                    audioPath.SerializeFull(writer);
                }
            }

            writer.Write(m_dataGateway != null);
            // The gateway uses SerializeFull but the notifier uses plain Serialize.
            // DeserializeFull pairs them the same way, so changing one side means changing the
            // matching reader call.
            m_dataGateway?.SerializeFull(writer);

            writer.Write(m_notifier != null);
            m_notifier?.Serialize(writer);

            writer.Write(m_snmpID);
            writer.Write(m_allowSaveRCM);
            writer.Write(m_allowSyncUndetect);
            writer.Write(m_blackoutThreshold);

            // A null filter configuration writes only false, and DeserializeFull then skips
            // reading it.
            writer.Write(m_persistanceRuleConfig != null);
            m_persistanceRuleConfig?.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Mirror of the short Serialize: the base fields first, then the same fields in the
            // same order and with the same widths, including the mode as a single byte.
            base.Deserialize(reader);
            m_peerId = reader.ReadUInt32();
            m_localPort = reader.ReadInt32();
            m_authKey = reader.ReadString();
            m_hostName = reader.ReadString();
            m_port = reader.ReadInt32();
            m_systemType = (SystemTypes)reader.ReadByte();
            m_privacy.Deserialize(reader, Guid.ToString());

            // Reads into the wrapped m_slots list, the same list the writer wrapped.
            SerializableCollection<StationInfoMototrboSlot> coll1 = new SerializableCollection<StationInfoMototrboSlot>(m_slots);
            coll1.Deserialize(reader);

        }

        /// <summary>
        /// Reads the full binary form in the order SerializeFull writes it. When a presence flag is
        /// false the field keeps its current value rather than being cleared; for instance, a
        /// missing protocol version leaves an earlier version in place instead of setting it to
        /// null.
        /// </summary>
        public void DeserializeFull(BinaryReader reader)
        {
            //StationInfoCommon
            base.Deserialize(reader);

            //Проверка наличия перменной
            if (reader.ReadBoolean())
            {
                m_hostName = reader.ReadString();
            }
            m_port = reader.ReadInt32();
            m_localPort = reader.ReadInt32();
            m_peerId = reader.ReadUInt32();
            m_radioId = reader.ReadInt32();
            //Проверка наличия перменной
            if (reader.ReadBoolean())
            {
                m_authKey = reader.ReadString();
            }
            m_wirelineVoice = reader.ReadBoolean();
            m_wirelineData = reader.ReadBoolean();
            m_controlRCM = reader.ReadBoolean();
            m_systemType = (SystemTypes)reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                m_systemName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                m_protocolVersion = reader.ReadUInt16();
            }
            if (reader.ReadBoolean())
            {
                m_wlProtocolVersion = reader.ReadByte();
            }
            m_hangTimeGroup = reader.ReadInt32();
            m_hangTimePrivate = reader.ReadInt32();
            m_hangTimeEmergency = reader.ReadInt32();
            m_preambleTime = reader.ReadInt32();
            // Goes through the property, so a stored span under 15 seconds, such as 10 s in ticks,
            // comes back as 15 s. Zero stays zero.
            TxTimeout = new TimeSpan(reader.ReadInt64());
            if (reader.ReadBoolean())
            {
                m_privacy.Deserialize(reader, Guid.ToString());
            }
            m_controlSessionStart = reader.ReadBoolean();
            m_impoliteChannelAccess = reader.ReadBoolean();
            m_allowPhoneSystem = reader.ReadBoolean();
            m_allowCSBKData = reader.ReadBoolean();
            m_interruptModeDmr = reader.ReadBoolean();
            // Each list is cleared and rebuilt only when its presence flag is true; with a false
            // flag the existing entries remain.
            if (reader.ReadBoolean())
            {
                m_slots.Clear();
                int cnt = reader.ReadInt32();
                for (int i = 0; i < cnt; i++)
                {
                    StationInfoMototrboSlot slot = new StationInfoMototrboSlot();
                    slot.DeserializeFull(reader);
                    m_slots.Add(slot);
                }
            }

            if (reader.ReadBoolean())
            {
                m_localSlots.Clear();
                int cnt = reader.ReadInt32();
                for (int i = 0; i < cnt; i++)
                {
                    StationInfoMototrboSlot slot = new StationInfoMototrboSlot();
                    slot.DeserializeFull(reader);
                    m_localSlots.Add(slot);
                }
            }

            if (reader.ReadBoolean())
            {
                m_audioPaths.Clear();
                int cnt = reader.ReadInt32();
                for (int i = 0; i < cnt; i++)
                {
                    StationInfoMototrboSlot audioPath = new StationInfoMototrboSlot();
                    audioPath.DeserializeFull(reader);
                    m_audioPaths.Add(audioPath);
                }
            }

            // Reads into the existing gateway and notifier objects rather than replacing them.
            if(reader.ReadBoolean())
                m_dataGateway.DeserializeFull(reader);

            if (reader.ReadBoolean())
                m_notifier.Deserialize(reader);

            m_snmpID = reader.ReadUInt32();
            m_allowSaveRCM = reader.ReadBoolean();
            m_allowSyncUndetect = reader.ReadBoolean();
            m_blackoutThreshold = reader.ReadInt32();

            if (reader.ReadBoolean())
                m_persistanceRuleConfig.Deserialize(reader);
        }

        /// <summary>
        /// Only an instance of exactly the same runtime type is accepted; a subclass throws
        /// InvalidCastException. The copy is a short binary round trip, so only the base fields and
        /// the fields of the short form move across. Radio id, timers, flags, local slots and audio
        /// paths keep the target's values.
        /// </summary>
        public void CopyFrom(StationInfoMototrboRepeater from)
        {
            if (from.GetType() != this.GetType())
                throw new InvalidCastException();

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    from.Serialize(writer);
                    // The stream is rewound so that the reader starts at the first byte the writer
                    // produced.
                    ms.Position = 0;

                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        this.Deserialize(reader);
                        return;
                    }
                }
            }
        }

        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            // The base part is merged even when the source is some other StationInfoCommon; the
            // repeater-specific part is skipped in that case.
            base.MergeRuntime(source);

            StationInfoMototrboRepeater tsource = source as StationInfoMototrboRepeater;
            if (tsource == null)
                return;

            // Each list and sub-object is merged with the source's counterpart through their own
            // MergeRuntime methods.
            StationInfoCommon.MergeRuntime(m_slots, tsource.m_slots);
            StationInfoCommon.MergeRuntime(m_localSlots, tsource.m_localSlots);
            StationInfoCommon.MergeRuntime(m_audioPaths, tsource.m_audioPaths);
            m_dataGateway.MergeRuntime(tsource.m_dataGateway);
            m_notifier.MergeRuntime(tsource.m_notifier);
        }

        /// <summary>
        /// An iterator, so nothing runs until it is enumerated, and an unused station yields
        /// nothing. The local UDP port is reported with a range of 1. Gateway and notifier ports
        /// are copied with the repeater's type and name in front of their own description, for
        /// example "&lt;type&gt; 'R1' (&lt;description&gt;)", and with no sharing allowed.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                if (LocalPort != 0)
                    yield return new UsedPortInfo(LocalPort, 1, ProtocolType.Udp, String.Empty, Resources.ServiceType_Repeater + " '" + Name + "'", UsedPortInfo.PortShareModes.None);

                // Sub-object ports are reported only when wireline data is on and that sub-object
                // is marked used.
                if (m_wirelineData && m_dataGateway.Used)
                {
                    foreach (var port in m_dataGateway.GetUsedPorts())
                    {
                        yield return new UsedPortInfo(port.Port, port.Range, port.Protocol, port.LocalInterface, Resources.ServiceType_Repeater + " '" + Name + "' (" + port.Description + ")", UsedPortInfo.PortShareModes.None);
                    }
                }

                if (m_wirelineData && m_notifier.Used)
                {
                    foreach (var port in m_notifier.GetUsedPorts())
                    {
                        yield return new UsedPortInfo(port.Port, port.Range, port.Protocol, port.LocalInterface, Resources.ServiceType_Repeater + " '" + Name + "' (" + port.Description + ")", UsedPortInfo.PortShareModes.None);
                    }
                }
            }
        }

        #region IEqual Members
        /// <summary>
        /// Compares field by field and returns false at the first difference. Slot lists are
        /// compared only when this instance's mode writes them, so two repeaters that differ only
        /// in an unused list count as equal.
        /// </summary>
        public bool EqualsContent(StationInfoMototrboRepeater other)
        {
            if (!base.EqualsContent(other))
                return false;

            if (m_hostName != other.m_hostName)
                return false;

            if (m_port != other.m_port)
                return false;

            if (m_localPort != other.m_localPort)
                return false;

            if (m_peerId != other.m_peerId)
                return false;

            if (m_radioId != other.m_radioId)
                return false;

            if (m_authKey != other.m_authKey)
                return false;

            if (m_wirelineVoice != other.m_wirelineVoice)
                return false;

            if (m_wirelineData != other.m_wirelineData)
                return false;

            if (m_controlRCM != other.m_controlRCM)
                return false;

            if (m_systemType != other.m_systemType)
                return false;
            
            if (m_systemName != other.m_systemName)
                return false;

            // Comparing the nullable values treats null and null as equal, and null against any
            // value as different.
            if (m_protocolVersion != other.m_protocolVersion)
                return false;

            if (m_wlProtocolVersion != other.m_wlProtocolVersion)
                return false;

            if (m_hangTimeGroup != other.m_hangTimeGroup)
                return false;

            if (m_hangTimePrivate != other.m_hangTimePrivate)
                return false;

            if (m_hangTimeEmergency != other.m_hangTimeEmergency)
                return false;

            if (m_preambleTime != other.m_preambleTime)
                return false;

            if (m_txTimeout != other.m_txTimeout)
                return false;

            // Privacy is compared through the static PrivacyInfo.EqualsContent helper on both
            // instances.
            if (!PrivacyInfo.EqualsContent(m_privacy, other.m_privacy))
                return false;

            if (m_controlSessionStart != other.m_controlSessionStart)
                return false;

            if (m_impoliteChannelAccess != other.m_impoliteChannelAccess)
                return false;

            if (m_allowPhoneSystem != other.m_allowPhoneSystem)
                return false;

            if (m_allowCSBKData != other.m_allowCSBKData)
                return false;

            if (m_interruptModeDmr != other.m_interruptModeDmr)
                return false;

            // The list selection follows this instance's mode, the same split as in Serialize.
            if (m_systemType == SystemTypes.IPSite || m_systemType == SystemTypes.ERDM)
            {
                if (!CompareSlotsLists(m_slots, other.m_slots))
                    return false;
            }

            if (m_systemType == SystemTypes.IPSite)
            {
                if (!CompareSlotsLists(m_localSlots, other.m_localSlots))
                    return false;
            }

            if (m_systemType != SystemTypes.IPSite && m_systemType != SystemTypes.ERDM)
            {
                if (!CompareSlotsLists(m_audioPaths, other.m_audioPaths))
                    return false;
            }

            if (m_snmpID != other.m_snmpID)
                return false;

            if (m_allowSaveRCM != other.m_allowSaveRCM)
                return false;

            if (m_allowSyncUndetect != other.m_allowSyncUndetect)
                return false;

            if (m_blackoutThreshold != other.m_blackoutThreshold)
                return false;

            // A null configuration here against a non-null one there is unequal. When this side is
            // not null, the other side's value, null or not, is passed to EqualsContent.
            if (m_persistanceRuleConfig == null && other.m_persistanceRuleConfig != null)
                return false;
            if (m_persistanceRuleConfig != null && !m_persistanceRuleConfig.EqualsContent(other.m_persistanceRuleConfig))
                return false;

            return true;
        }
        
        /// <summary>
        /// Compares two slot lists without regard to their order. Both null counts as equal, while
        /// one null or different counts counts as unequal.
        /// </summary>
        private static bool CompareSlotsLists(List<StationInfoMototrboSlot> a, List<StationInfoMototrboSlot> b)
        {
            if (a == null && b == null)
                return true;
            

            if (a == null || b == null || a.Count != b.Count)
                return false;

            // Sorts copies by SlotId and leaves the original lists alone. Null entries sort first,
            // and entries with the same id keep their original order. For example, lists with ids
            // [1,0] and [0,1] are lined up as [0,1] on both sides before comparing.
            a = a.OrderBy(el => el?.SlotId).ToList();
            b = b.OrderBy(el => el?.SlotId).ToList();

            for (int i = 0; i < a.Count; i++)
            {
                // A null entry matches only a null entry at the same sorted position. A non-null
                // entry is checked with its own EqualsContent against the other entry.
                if (a[i] == null && b[i] != null)
                    return false;

                if (a[i] != null && !a[i].EqualsContent(b[i]))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
