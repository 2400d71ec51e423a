/*
 * Describes one voice transmit or call session: its identifiers, state, type and priority, the
 * initiating, active and transmitting parties, audio stream SSRCs and SIP details. Serialize and
 * Deserialize share one field-by-field binary layout in which many parts are conditional: the
 * owner id only when not static, names only for non-zero ids, the audio record id only when
 * active, the redirect client only in the Reditect state, and phone data only for SipCall. The
 * reader decides those branches from values it has already read, so both methods must keep the
 * same order. Update copies a received description onto an existing instance, and Dump renders a
 * text summary.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CylaVan.Objects.Map;
using BelneLin;
using BelneLin.Objects;
using BelneLin.Status;

namespace CylaVan.Objects.Voice
{
    public class TransmitInfoBase
    {
        public TransmitInfoBase()
        {
        }

        /// <summary>
        /// Calls the virtual Deserialize from the constructor, so a derived override runs before
        /// the derived constructor's body.
        /// </summary>
        public TransmitInfoBase(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #region Properties

        /// <summary>
        /// ID, ServiceId and SessionId start at Constants.C_ALL_TRANSMIT_ID and are always written
        /// as 16 raw bytes each.
        /// </summary>
        protected Guid m_id = Constants.C_ALL_TRANSMIT_ID;
        public Guid ID { get { return m_id; } set { m_id = value; } }

        private Guid m_serviceId = Constants.C_ALL_TRANSMIT_ID;
        public Guid ServiceId { get { return m_serviceId; } set { m_serviceId = value; } }

        private Guid m_sessionId = Constants.C_ALL_TRANSMIT_ID;
        public Guid SessionId { get { return m_sessionId; } set { m_sessionId = value; } }

        /// <summary>
        /// Defaults to true, so by default OwnerID is left off the wire. Whenever this flag reads
        /// true, Deserialize resets OwnerID to Guid.Empty.
        /// </summary>
        private bool m_isStatic = true;
        /// <summary>
        /// true - гочка входа иницирована изнутри, без запроса к службе (например вызов из SipClient)
        /// </summary>
        public bool IsStatic { get { return m_isStatic; } set { m_isStatic = value; } }

        private Guid m_ownerId = Guid.Empty;
        /// <summary>
        /// Id службы инициатора вызова. Для обратного вызова при принудительном распространении вызова на все службы.
        /// </summary>
        public Guid OwnerID { get { return m_ownerId; } set { m_ownerId = value; } }

        /// <summary>
        /// Признак активной передачи голоса.
        /// </summary>
        protected bool m_active;
        /// <summary>
        /// Признак активной передачи голоса.
        /// </summary>
        public bool Active { get { return m_active; } set { m_active = value; } }

        /// <summary>
        /// Can be set from outside only through Deserialize, Update or a subclass. It is written as
        /// one byte, and when it equals SessionState.Reditect the redirect client guid is added to
        /// the layout.
        /// </summary>
        protected SessionState m_state;
        public SessionState State { get { return m_state; } }

        protected string m_stateDescription = string.Empty;
        /// <summary>
        /// Written for every transmit, so it must not be null at serialization.
        /// </summary>
        public string StateDescription { get { return m_stateDescription; } set { m_stateDescription = value; } }

        /// <summary>
        /// Тип передачи голоса.
        /// </summary>
        protected TransmitTypes m_transmitType;
        /// <summary>
        /// Тип передачи голоса.
        /// </summary>
        public TransmitTypes TransmitType { get { return m_transmitType; } set { m_transmitType = value; } }

        /// <summary>
        /// Holds the stored priority. For EmergencyCall and EmergencyPhoneCall the getter ignores
        /// it and reports Emergency.
        /// </summary>
        private CallPriority m_priority = CallPriority.Normal;
        public CallPriority Priority
        {
            get
            {
                // Example: a stored Normal priority with type EmergencyPhoneCall reads back as
                // Emergency, and with GroupCall it reads back as Normal.
                if (m_transmitType == TransmitTypes.EmergencyCall ||
                    m_transmitType == TransmitTypes.EmergencyPhoneCall)
                {
                    return CallPriority.Emergency;
                }

                return m_priority;
            }
            set
            {
                m_priority = value;
            }
        }

        /// <summary>
        /// Признак возможности перехвата.
        /// </summary>
        protected bool m_interruptable;
        /// <summary>
        /// Признак возможности перехвата.
        /// </summary>
        public bool Interruptable { get { return m_interruptable; } }

        /// <summary>
        /// Признак возможности разрыва.
        /// </summary>
		protected bool m_terminatable;
        public bool Terminatable { get { return m_terminatable; } }

        /// <summary>
        /// Starts as an empty list, so a new instance reports IsConference true with no clients. It
        /// becomes null, and IsConference false, only when Deserialize reads a false flag or Update
        /// copies a null.
        /// </summary>
        private List<Guid> m_conferenceClients = new List<Guid>();
        /// <summary>
        /// Если != null, значит это конференция и включает соответствующих абонентов.
        /// </summary>
        public bool IsConference { get { return m_conferenceClients != null; } }
        /// <summary>
        /// Если != null, значит это конференция и включает соответствующих абонентов.
        /// </summary>
        public List<Guid> ConferenceClients { get { return m_conferenceClients; } }

        /// <summary>
        /// Like the conference list and the encryption and open-channel fields, this private field
        /// changes only through Deserialize and Update.
        /// </summary>
        private Guid m_redirectClient = Guid.Empty;
        public Guid RedirectClient { get { return m_redirectClient; } }

        /// <summary>
        /// Has three states on the wire: null is written as a single false, while true and false
        /// are each written as a true presence flag followed by the value.
        /// </summary>
        private bool? m_encrypted;
        public bool? Encrypted { get { return m_encrypted; } }

        private bool m_openChannelMode;
        /// <summary>
        /// Открытый канал - не отсоединять от передатчика слушателя в случае рассоединения разговорного диалога (Перевод диспетчерского вызова).
        /// </summary>
        public bool OpenChannelMode { get { return m_openChannelMode; } }

        /// <summary>
        /// Идентификатор устройства инициатора вызова
        /// </summary>
        protected int m_initDeviceId;
        public int InitDeviceID { get { return m_initDeviceId; } set { m_initDeviceId = value; } }

        /// <summary>
        /// Name fields start as empty strings, so writeObject, which writes a name for every
        /// non-zero id, does not meet a null unless a caller assigns one.
        /// </summary>
        protected string m_initDeviceName = string.Empty;
        public string InitDeviceName { get { return m_initDeviceName; } set { m_initDeviceName = value; } }

        /// <summary>
        /// Идентификатор инициатора вызова
        /// </summary>
        protected int m_initClientId;
        public int InitClientID { get { return m_initClientId; } set { m_initClientId = value; } }

        protected string m_initClientCaption = string.Empty;
        public string InitClientCaption { get { return m_initClientCaption; } set { m_initClientCaption = value; } }

        protected string m_initClientName = string.Empty;
        public string InitClientName { get { return m_initClientName; } set { m_initClientName = value; } }

        private ContactInfo m_targetMember;
        /// <summary>
        /// Тип и идентификатор цели вызова: UserGroup, User.
        /// При вызове личной группы TargetMember=UserGroup.ID
        /// При вызове абонента TargetMember=User.ID
        /// </summary>
        public ContactInfo TargetMember { get { return m_targetMember; } set { m_targetMember = value; } }

        /// <summary>
        /// Идентификатор устройства узла передачи.
        /// </summary>
        protected int m_activeDeviceId;
        public int ActiveDeviceID { get { return m_activeDeviceId; } set { m_activeDeviceId = value; } }

        protected string m_activeDeviceName = string.Empty;
        public string ActiveDeviceName { get { return m_activeDeviceName; } set { m_activeDeviceName = value; } }

        /// <summary>
        /// Идентификатор группы слушателей.
        /// </summary>
        protected int m_activeGroupId;
        public int ActiveGroupID { get { return m_activeGroupId; } set { m_activeGroupId = value; } }

		protected string m_activeGroupName = string.Empty;
        public string ActiveGroupName { get { return m_activeGroupName; } set { m_activeGroupName = value; } }

        /// <summary>
        /// Идентификатор слушателя.
        /// </summary>
        protected int m_activeClientId;
        public int ActiveClientID { get { return m_activeClientId; } set { m_activeClientId = value; } }

		protected string m_activeClientName = string.Empty;
        public string ActiveClientName { get { return m_activeClientName; } set { m_activeClientName = value; } }

        /// <summary>
        /// Список идентификаторов слушателей.
        /// </summary>
        protected List<int> m_activeClientsId;
        /// <summary>
        /// Null and empty differ on the wire: null is a false flag, and an empty list is a true
        /// flag with a count of zero.
        /// </summary>
        public List<int> ActiveClientsID { get { return m_activeClientsId; } set { m_activeClientsId = value; } }

        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        protected int m_activeUserId;
        public int ActiveUserID { get { return m_activeUserId; } set { m_activeUserId = value; } }

        /// <summary>
        /// Имя пользователя.
        /// </summary>
        protected string m_activeUserName = string.Empty;
        public string ActiveUserName { get { return m_activeUserName; } set { m_activeUserName = value; } }

        /// <summary>
        /// Идентификатор группы пользователей.
        /// </summary>
        protected int m_activeUserGroupId;
        public int ActiveUserGroupID { get { return m_activeUserGroupId; } set { m_activeUserGroupId = value; } }

        /// <summary>
        /// Имя группы пользователей.
        /// </summary>
        protected string m_activeUserGroupName = string.Empty;
        public string ActiveUserGroupName { get { return m_activeUserGroupName; } set { m_activeUserGroupName = value; } }

        /// <summary>
        /// Если true - используется переключение микрофона на встроенный.
        /// </summary>
        protected bool m_transmitInternal;
        public bool TransmitInternal { get { return m_transmitInternal; } set { m_transmitInternal = value; } }

        /// <summary>
        /// SSRC данного трафика (идентификатор для проверки трафика). При использовании дополнительных потоков поля становятся массивом, если SSRC=0 то поток не отправляется
        /// </summary>
        protected uint m_transmitSSRC;
        public uint TransmitSSRC { get { return m_transmitSSRC; } }
        protected uint m_transmitSSRC2;
        public uint TransmitSSRC2 { get { return m_transmitSSRC2; } }

        /// <summary>
        /// Идентификатор устройства передающего голос (микрофон).
        /// </summary>
        protected int m_transmitDeviceId;
        public int TransmitDeviceID { get { return m_transmitDeviceId; } set { m_transmitDeviceId = value; } }

        protected string m_transmitDeviceName = String.Empty;
        public string TransmitDeviceName { get { return m_transmitDeviceName; } set { m_transmitDeviceName = value; } }

        /// <summary>
        /// Идентификатор клиента передающего голос.
        /// </summary>
        protected int m_transmitClientId;
        public int TransmitClientID { get { return m_transmitClientId; } set { m_transmitClientId = value; } }

        protected string m_transmitClientName = String.Empty;
        public string TransmitClientName { get { return m_transmitClientName; } set { m_transmitClientName = value; } }

        /// <summary>
        /// Состояние микрофона.
        /// </summary>
        protected bool m_microphoneActive;
        public bool MicrophoneActive { get { return m_microphoneActive; } }

        /// <summary>
        /// Состояние динамика.
        /// </summary>
        protected bool m_speakerActive;
        public bool SpeakerActive { get { return m_speakerActive; } }

        /// <summary>
        /// Вспомогаемый режим.
        /// </summary>
        protected bool m_playbackMode;
        public bool PlaybackMode { get { return m_playbackMode; } }

        /// <summary>
        /// Адрес абонента
        /// </summary>
        public AddressInfo PhoneAddress { get; set; }

        /// <summary>
        /// Defaults to empty because Serialize writes it as a string for SipCall transmits, and
        /// BinaryWriter does not accept null.
        /// </summary>
        public string PhoneOwner { get; set; } = string.Empty;

        /// <summary>
        /// Written and read only while Active is true. Otherwise Deserialize leaves the previous
        /// value in place.
        /// </summary>
        protected string m_audioRecordId = String.Empty;
        public string AudioRecordID { get { return m_audioRecordId; } }
        #endregion

        #region public methods

        /// <summary>
        /// Reads an id and, only for a non-zero id, the name that follows. A zero id sets the name
        /// to empty without consuming anything more. It takes ref parameters, so one helper fills
        /// each id and name field pair.
        /// </summary>
        protected void readObject(BinaryReader reader, ref int objectId, ref string objectName)
        {
            objectId = reader.ReadInt32();
            if (objectId != 0)
            {
                objectName = reader.ReadString();
            }
            else
            {
                objectName = String.Empty;
            }
        }

        /// <summary>
        /// Counterpart of readObject: a non-zero id is followed by its name and a zero id by
        /// nothing. Example: id 12 with name "Desk" writes the int 12 and then the length-prefixed
        /// string, while id 0 writes only four zero bytes. A non-zero id needs a non-null name,
        /// since BinaryWriter throws on null.
        /// </summary>
        protected void writeObject(BinaryWriter writer, int objectId, string objectName)
        {
            writer.Write(objectId);
            if (objectId != 0)
            {
                writer.Write(objectName);
            }
        }

        /// <summary>
        /// Each conditional item depends on a value written earlier (IsStatic, Active, State or
        /// TransmitType), so the reader can branch the same way.
        /// </summary>
        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write(m_id.ToByteArray());
            writer.Write(m_serviceId.ToByteArray());
            writer.Write(m_sessionId.ToByteArray());
            writer.Write(m_isStatic);
            if (!m_isStatic)
            {
                writer.Write(m_ownerId.ToByteArray());
            }
            writer.Write(m_active);
            writer.Write((byte)m_state);
            writer.Write(m_stateDescription);
            writer.Write((byte)m_transmitType);
            // Writes the stored m_priority, not the getter's result, so readers see Emergency
            // again only through the getter's type check.
            writer.Write((byte)m_priority);
            writer.Write(m_interruptable);
            writer.Write(m_terminatable);
            writer.Write(m_encrypted.HasValue);
            if (m_encrypted.HasValue)
            {
                writer.Write(m_encrypted.Value);
            }
            writer.Write(m_openChannelMode);
            writeObject(writer, m_initDeviceId, m_initDeviceName);
            // The initiating client carries two strings: the caption through writeObject and,
            // again only for a non-zero id, the name right after it.
            writeObject(writer, m_initClientId, m_initClientCaption);
            if (m_initClientId != 0)
            {
                writer.Write(m_initClientName);
            }
            // A null target is sent as an empty string. Deserialize turns empty or whitespace back
            // into null, so a target whose SaveToString yields whitespace also comes back null.
            writer.Write(m_targetMember == null ? String.Empty : m_targetMember.SaveToString());
            writeObject(writer, m_activeDeviceId, m_activeDeviceName);
            writeObject(writer, m_activeGroupId, m_activeGroupName);
            writeObject(writer, m_activeClientId, m_activeClientName);
            writeObject(writer, m_activeUserId, m_activeUserName);
            writeObject(writer, m_activeUserGroupId, m_activeUserGroupName);
            writer.Write(m_activeClientsId != null);
            if (m_activeClientsId != null)
            {
                // The count is cast to UInt16, so the list must hold at most 65535 ids for the
                // reader to consume exactly the ints written here.
                writer.Write((UInt16)m_activeClientsId.Count);
                foreach (int activeClientId in m_activeClientsId)
                {
                    writer.Write(activeClientId);
                }
            }
            writer.Write(m_transmitInternal);
            // Both SSRCs are always written as four-byte unsigned values, whatever they hold.
            writer.Write(m_transmitSSRC);
            writer.Write(m_transmitSSRC2);
            writeObject(writer, m_transmitDeviceId, m_transmitDeviceName);
            writeObject(writer, m_transmitClientId, m_transmitClientName);
            writer.Write(m_microphoneActive);
            writer.Write(m_speakerActive);
            writer.Write(m_playbackMode);
            if (m_active)
            {
                writer.Write(m_audioRecordId);
            }
            // Conference clients go as a flag, a UInt16 count and 16 bytes per guid. The flag is
            // IsConference, so an empty but non-null list still writes true with a count of zero.
            writer.Write(IsConference);
            if(IsConference)
            {
                writer.Write((UInt16)ConferenceClients.Count);
                foreach(Guid clientId in ConferenceClients)
                {
                    writer.Write(clientId.ToByteArray());
                }
            }
            // The redirect guid is present only in the Reditect state, so changing State changes
            // the byte layout.
            if(State == SessionState.Reditect)
            {
                writer.Write(m_redirectClient.ToByteArray());
            }
            // SIP calls add an address presence flag, the address's own data and the owner string.
            if(TransmitType == TransmitTypes.SipCall)
            {
                writer.Write(PhoneAddress != null);
                if(PhoneAddress != null)
                {
                    PhoneAddress.Serialize(writer);
                }
                writer.Write(PhoneOwner);
            }
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize writes them. When an optional item is
        /// absent, OwnerID, Encrypted, TargetMember, ActiveClientsID and ConferenceClients are
        /// reset to a default. The init client name, audio record id, redirect client and phone
        /// data instead keep their previous values when their condition is false.
        /// </summary>
        public virtual void Deserialize(BinaryReader reader)
        {
            m_id = new Guid(reader.ReadBytes(16));
            m_serviceId = new Guid(reader.ReadBytes(16));
            m_sessionId = new Guid(reader.ReadBytes(16));
            m_isStatic = reader.ReadBoolean();
            if (!m_isStatic)
            {
                m_ownerId = new Guid(reader.ReadBytes(16));
            }
            else
            {
                m_ownerId = Guid.Empty;
            }
            m_active = reader.ReadBoolean();
            m_state = (SessionState)reader.ReadByte();
            m_stateDescription = reader.ReadString();
            m_transmitType = (TransmitTypes)reader.ReadByte();
            m_priority = (CallPriority)reader.ReadByte();
            m_interruptable = reader.ReadBoolean();
            m_terminatable = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                m_encrypted = reader.ReadBoolean();
            }
            else
            {
                m_encrypted = null;
            }
            m_openChannelMode = reader.ReadBoolean();
            readObject(reader, ref m_initDeviceId, ref m_initDeviceName);
            readObject(reader, ref m_initClientId, ref m_initClientCaption);
            if (m_initClientId != 0)
            {
                m_initClientName = reader.ReadString();
            }
            string targetMemberString = reader.ReadString();
            if (!String.IsNullOrWhiteSpace(targetMemberString))
            {
                m_targetMember = ContactInfo.Parse(targetMemberString);
            }
            else
            {
                m_targetMember = null;
            }
            readObject(reader, ref m_activeDeviceId, ref m_activeDeviceName);
            readObject(reader, ref m_activeGroupId, ref m_activeGroupName);
            readObject(reader, ref m_activeClientId, ref m_activeClientName);
            readObject(reader, ref m_activeUserId, ref m_activeUserName);
            readObject(reader, ref m_activeUserGroupId, ref m_activeUserGroupName);
            if (reader.ReadBoolean())
            {
                // The UInt16 count limits the list to 65535 entries and is also used as the
                // initial capacity.
                int count = reader.ReadUInt16();
                m_activeClientsId = new List<int>(count);
                for (int i = 0; i < count; i++)
                {
                    m_activeClientsId.Add(reader.ReadInt32());
                }
            }
            else
            {
                m_activeClientsId = null;
            }
            m_transmitInternal = reader.ReadBoolean();
            m_transmitSSRC = reader.ReadUInt32();
            m_transmitSSRC2 = reader.ReadUInt32();
            readObject(reader, ref m_transmitDeviceId, ref m_transmitDeviceName);
            readObject(reader, ref m_transmitClientId, ref m_transmitClientName);
            m_microphoneActive = reader.ReadBoolean();
            m_speakerActive = reader.ReadBoolean();
            m_playbackMode = reader.ReadBoolean();
            if (m_active)
            {
                m_audioRecordId = reader.ReadString();
            }
            // A false flag makes ConferenceClients null and IsConference false, while a true flag
            // with a count of zero gives an empty conference.
            if(reader.ReadBoolean())
            {
                int count = reader.ReadUInt16();
                m_conferenceClients = new List<Guid>(count);
                for (int i = 0; i < count; i++)
                {
                    m_conferenceClients.Add(new Guid(reader.ReadBytes(16)));
                }
            }
            else
            {
                m_conferenceClients = null;
            }
            // State was read near the start, and its value here decides whether a redirect guid
            // follows.
            if (State == SessionState.Reditect)
            {
                m_redirectClient = new Guid(reader.ReadBytes(16));
            }

            if (TransmitType == TransmitTypes.SipCall)
            {
                if (reader.ReadBoolean())
                {
                    PhoneAddress = new AddressInfo();
                    PhoneAddress.Deserialize(reader);
                }
                else
                {
                    PhoneAddress = null;
                }
                PhoneOwner = reader.ReadString();
            }
        }

        /// <summary>
        /// Copies a received description onto this instance and leaves ID, IsStatic and OwnerID
        /// untouched. The conference list is assigned by reference, so both instances then share
        /// it. ActiveClientsID is copied into a new list, so later edits to either side stay
        /// separate.
        /// </summary>
        public virtual void Update(TransmitInfoBase source)
        {
            m_serviceId = source.ServiceId;
            m_sessionId = source.SessionId;
            m_active = source.m_active;
            m_state = source.m_state;
            m_stateDescription = source.m_stateDescription;
            m_transmitType = source.m_transmitType;
            m_interruptable = source.m_interruptable;
            m_terminatable = source.m_terminatable;
            m_encrypted = source.m_encrypted;
            m_openChannelMode = source.m_openChannelMode;
            m_conferenceClients = source.m_conferenceClients;
            m_redirectClient = source.m_redirectClient;
            // Reads the source's field directly, so the stored priority is copied rather than the
            // emergency-adjusted value of the Priority getter.
            m_priority = source.m_priority;
            m_initDeviceId = source.m_initDeviceId;
            m_initDeviceName = source.m_initDeviceName;
            m_initClientId = source.m_initClientId;
            m_initClientCaption = source.m_initClientCaption;
            m_initClientName = source.m_initClientName;
            m_targetMember = source.m_targetMember;

            m_activeDeviceId = source.m_activeDeviceId;
            m_activeDeviceName = source.m_activeDeviceName;
            m_activeGroupId = source.m_activeGroupId;
            m_activeGroupName = source.m_activeGroupName;
            m_activeClientId = source.m_activeClientId;
            m_activeClientName = source.m_activeClientName;
            m_activeUserId = source.m_activeUserId;
            m_activeUserName = source.m_activeUserName;
            m_activeUserGroupId = source.m_activeUserGroupId;
            m_activeUserGroupName = source.m_activeUserGroupName;
            m_activeClientsId = source.m_activeClientsId == null ? null : new List<int>(source.m_activeClientsId);
            m_transmitInternal = source.m_transmitInternal;
            m_transmitSSRC = source.m_transmitSSRC;
            m_transmitSSRC2 = source.m_transmitSSRC2;
            m_transmitDeviceId = source.m_transmitDeviceId;
            m_transmitDeviceName = source.m_transmitDeviceName;
            m_transmitClientId = source.m_transmitClientId;
            m_transmitClientName = source.m_transmitClientName;
            m_microphoneActive = source.m_microphoneActive;
            m_speakerActive = source.m_speakerActive;
            m_playbackMode = source.m_playbackMode;
            m_audioRecordId = source.m_audioRecordId;

            PhoneAddress = source.PhoneAddress;
            PhoneOwner = source.PhoneOwner;
        }

        /// <summary>
        /// Builds a multi-line text summary of the main fields between separator lines. Among other
        /// things it leaves out SSRC2, priority, state, conference and SIP details.
        /// </summary>
        public string Dump()
        {
            StringBuilder dump = new StringBuilder();

            dump.AppendLine("=========================================");
            dump.AppendFormat("ID: {0}", this.m_id.ToString());
            dump.AppendLine();
            dump.AppendFormat("Active: {0}", this.m_active);
            dump.AppendLine();
            dump.AppendFormat("Transmit Type: {0}", this.m_transmitType);
            dump.AppendLine();
            dump.AppendFormat("Init Device ID: {0}", this.m_initDeviceId);
            dump.AppendLine();
            dump.AppendFormat("Init Device Name: {0}", this.m_initDeviceName);
            dump.AppendLine();
            dump.AppendFormat("Init Client ID: {0}", this.m_initClientId);
            dump.AppendLine();
            dump.AppendFormat("Init Client Name: {0}", this.m_initClientCaption);
            dump.AppendLine();
            dump.AppendFormat("Active Device ID: {0}", this.m_activeDeviceId);
            dump.AppendLine();
            dump.AppendFormat("Active Device Name: {0}", this.m_activeDeviceName);
            dump.AppendLine();
            // Intercom transmits report the listener group, and every other type reports the user
            // group under the same labels.
            if (m_transmitType == TransmitTypes.Intercom)
            {
                dump.AppendFormat("Active Group ID: {0}", this.m_activeGroupId);
                dump.AppendLine();
                dump.AppendFormat("Active Group Name: {0}", this.m_activeGroupName);
                dump.AppendLine();
            }
            else
            {
                dump.AppendFormat("Active Group ID: {0}", this.m_activeUserGroupId);
                dump.AppendLine();
                dump.AppendFormat("Active Group Name: {0}", this.m_activeUserGroupName);
                dump.AppendLine();
            }
            dump.AppendFormat("Active Client ID: {0}", this.m_activeClientId);
            dump.AppendLine();
            dump.AppendFormat("Active Client Name: {0}", this.m_activeClientName);
            dump.AppendLine();
            dump.AppendFormat("Active User ID: {0}", this.m_activeUserId);
            dump.AppendLine();
            dump.AppendFormat("Active User Name: {0}", this.m_activeUserName);
            dump.AppendLine();
            dump.AppendFormat("Transmit SSRC: {0}", this.m_transmitSSRC);
            dump.AppendLine();
            dump.AppendFormat("Transmit Device ID: {0}", this.m_transmitDeviceId);
            dump.AppendLine();
            dump.AppendFormat("Transmit Device Name: {0}", this.m_transmitDeviceName);
            dump.AppendLine();
            dump.AppendFormat("Transmit Client ID: {0}", this.m_transmitClientId);
            dump.AppendLine();
            dump.AppendFormat("Transmit Client Name: {0}", this.m_transmitClientName);
            dump.AppendLine();
            dump.AppendFormat("Microphone Active: {0}", this.m_microphoneActive);
            dump.AppendLine();
            dump.AppendFormat("Speaker Active: {0}", this.m_speakerActive);
            dump.AppendLine();
            dump.AppendLine("=========================================");

            return dump.ToString();
        }

        #endregion
    }
}
