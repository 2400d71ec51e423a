/*
 * Holds the state of one voice session channel, identified by a session Guid (the object ID)
 * together with system and service Guids, and converts it to and from a binary record. The Active
 * flag gates most of the class. Turning it off through the setter runs ClearInternal, which resets
 * the call details. While it is off, Target, Transmit1 and Transmit2 return null and most
 * call-kind checks return false. Serialize and Deserialize must stay field-for-field in step: the
 * call block is present only when active, its video parts only when HasVideo is set, and the phone
 * address and owner only for SipCall sessions. UpdateInternal copies another instance while
 * holding that instance's lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Objects;
using BelneLin.Status;
using GALVETIX.Lock;
using GALVETIX.Logger;
using CylaVan.Objects.Map;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Voice
{
	/// <summary>
	/// Информация о частоте голосового сеанса.
	/// </summary>
	public class CallChannelInfo : ObjectBase<Guid>, ICallChannelId
	{
		#region inner fields

		/// <summary>
		/// Активность частоты.
		/// </summary>
		private bool m_active = false;

		/// <summary>
		/// Состояние голосового сеанса.
		/// </summary>
		private SessionStates m_state = SessionStates.Initializing;

		/// <summary>
		/// Код ошибки, соответствующий состоянию голосового сеанса.
		/// </summary>
		private ExceptionCodes m_stateErrorCode = ExceptionCodes.Undefined;

		/// <summary>
		/// Описание состояния голосового сеанса.
		/// </summary>
		private string m_stateDescription = String.Empty;

		/// <summary>
		/// Тип голосового сеанса.
		/// </summary>
		private CallSessionTypes m_sessionType = CallSessionTypes.None;

		/// <summary>
		/// ID вызова.
		/// </summary>
		private Guid m_callId = Guid.Empty;

		/// <summary>
		/// Вызов может быть прерван другими вызовами.
		/// </summary>
		private bool m_interruptable = false;

		/// <summary>
		/// Вызов может быть завершен оператором.
		/// TRUE - завершение разрешено;
		/// FALSE - завершение запрещено.
		/// </summary>
		private bool m_terminatable = false;

		/// <summary>
		/// Использование шифра:
		/// null - не указано;
		/// TRUE - использовется;
		/// FALSE - не использовется.
		/// </summary>
		private bool? m_encrypted = null;

		/// <summary>
		/// Уровень приоритета вызова.
		/// </summary>
		private CallPriority m_priority = CallPriority.Normal;

		/// <summary>
		/// Открытый канал.
		/// </summary>
		private bool m_openChannelMode = false;

		/// <summary>
		/// Дуплекс.
		/// </summary>
		private bool m_duplexMode = false;
		
		/// <summary>
		/// Допускается видео передача.
		/// </summary>
		private bool m_hasVideo = false;

		/// <summary>
		/// Инициатор вызова.
		/// </summary>
		private ContactInfo m_initializer = null;

		/// <summary>
		/// Цель вызова (вызываемый контакт).
		/// </summary>
		private ContactInfo m_target = null;

		/// <summary>
		/// Рельный вызываемый контакт при входящем вызове на L3 групповых вызовов.
		/// </summary>
		private ContactInfo m_targetCalled = null;

		/// <summary>
		/// Optional list of user ids. It is written with a presence flag and a ushort count, so
		/// null and an empty list come back from a round trip as different values.
		/// </summary>
		private List<int> m_targetUsersId;

		/// <summary>
		/// Идентификатор SSRC аудио потока для передачи, выполняемой первым участником вызова.
		/// </summary>
		private uint m_transmitSSRC1 = 0;

		/// <summary>
		/// Video SSRC of the first transmitter. It is written and read only when m_hasVideo is set.
		/// </summary>
		private uint m_videoSSRC1 = 0;

		/// <summary>
		/// Media info for the first transmitter, serialized only with video. A null value is
		/// written as CallMediaInfo.Empty, so after a round trip it comes back as a constructed
		/// object rather than null.
		/// </summary>
		private CallMediaInfo m_media1;

		/// <summary>
		/// Контакт, выполняющий первую передачу в рамках группового вызова.
		/// </summary>
		private ContactInfo m_transmit1 = null;

		/// <summary>
		/// Приоритет передачи первого участника.
		/// </summary>
		private byte m_pttPriority1 = 0;

		/// <summary>
		/// Идентификатор SSRC аудио потока для передачи, выполняемой вторым участником вызова.
		/// </summary>
		private uint m_transmitSSRC2 = 0;

		/// <summary>
		/// Идентификатор SSRC видео потока для передачи, выполняемой вторым участником вызова.
		/// </summary>
		private uint m_videoSSRC2 = 0;

		/// <summary>
		/// Media info for the second transmitter. It follows the same rule as m_media1: it is
		/// written only with video, and null is written as CallMediaInfo.Empty.
		/// </summary>
		private CallMediaInfo m_media2;

		/// <summary>
		/// Контакт, выполняющий вторую передачу в рамках группового вызова.
		/// </summary>
		private ContactInfo m_transmit2 = null;

		/// <summary>
		/// SSRC value kept apart from the two transmit slots. It is always part of the active block
		/// and is reset to 0 by ClearInternal.
		/// </summary>
		private uint m_controlSSRC = 0;

		/// <summary>
		/// Микрофон включен;
		/// </summary>
		private bool m_microphoneActive = false;
		
        /// <summary>
		/// Динамик включен.
		/// </summary>
		private bool m_speakerActive = false;

		/// <summary>
		/// Flag that is copied by UpdateInternal, serialized in the active block and cleared to
		/// false when the channel deactivates.
		/// </summary>
		private bool m_playbackMode = false;

		/// <summary>
		/// Serialized only for SipCall sessions. The writer substitutes an empty string for null
		/// because BinaryWriter.Write(string) rejects null.
		/// </summary>
		public string PhoneOwner { get; set; } = String.Empty;

		#endregion

		#region c-tor

		/// <summary>
		/// Leaves every default in place: inactive, in the Initializing state, with empty ids.
		/// </summary>
		public CallChannelInfo()
		{
		}

		/// <summary>
		/// Builds the instance from a record in the layout that Serialize writes.
		/// </summary>
		public CallChannelInfo(BinaryReader reader)
		{
			Deserialize(reader);
		}

		/// <summary>
		/// The session id becomes the object ID, which SessionId returns. Passing the same Guid as
		/// serviceId makes IsStatic true.
		/// </summary>
		public CallChannelInfo(Guid systemId, Guid serviceId, Guid sessionId)
		{
			ID = sessionId;

			m_systemId = systemId;
			m_serviceId = serviceId;
		}

		/// <summary>
		/// Fills this instance from source through the inherited Update. UpdateInternal shows which
		/// members end up shared by reference.
		/// </summary>
		public CallChannelInfo(CallChannelInfo source)
		{
			Update(source);
		}

		#endregion

		#region IObjectBase members

		/// <summary>
		/// Every instance reports CallSession, whatever its session type.
		/// </summary>
		public override ObjectType ObjectType
		{
			get
			{
				return ObjectType.CallSession;
			}
		}

		/// <summary>
		/// True only when the session id equals the service id, as happens when the three-id
		/// constructor receives the same Guid twice.
		/// </summary>
		public bool IsStatic
		{
			get
			{
				return ID == ServiceId;
			}
		}

		#region m_systemId

		private Guid m_systemId = Guid.Empty;

		#endregion

		public Guid SystemId
		{
			get
			{
				return m_systemId;
			}
		}

		#region m_serviceId

		private Guid m_serviceId = Guid.Empty;

		#endregion

		public Guid ServiceId
		{
			get
			{
				return m_serviceId;
			}
		}

		public Guid SessionId
		{
			get
			{
				return ID;
			}
		}

		/// <summary>
		/// Only real transitions act, so setting the current value again does nothing. Going to
		/// false runs ClearInternal, which wipes the call details but keeps the error code and
		/// description. Going to true clears the error code and description so that a new call does
		/// not show the previous failure. The change is made under LockManager.Lock(this), the same
		/// lock that Serialize takes.
		/// </summary>
		public virtual bool Active
		{
			get
			{
				return m_active;
			}
			set
			{
				using (GALVETIX.Lock.LockManager.Lock(this))
				{
					if (m_active != value)
					{
						m_active = value;

						if (!m_active)
						{
							ClearInternal();
						}
						else
						{
							m_stateErrorCode = ExceptionCodes.Undefined;
							m_stateDescription = String.Empty;
						}
					}
				}
			}
		}

		public Guid CallId
		{
			get
			{
				return m_callId;
			}
			set
			{
				m_callId = value;
			}
		}

		public SessionStates State
		{
			get
			{
				return m_state;
			}
			set
			{
				m_state = value;
			}
		}

		public ExceptionCodes StateErrorCode
		{
			get
			{
				return m_stateErrorCode;
			}
			set
			{
				m_stateErrorCode = value;
			}
		}

		public string StateDescription
		{
			get
			{
				return m_stateDescription;
			}
			set
			{
				m_stateDescription = value;
			}
		}

		public CallSessionTypes SessionType
		{
			get
			{
				return m_sessionType;
			}
			set
			{
				m_sessionType = value;
			}
		}

		/// <summary>
		/// Emergency session types override the stored value. For example, an EmergencyPhoneCall
		/// with m_priority set to Normal reports Emergency. The setter still stores its value, and
		/// Serialize writes m_priority rather than the overridden result.
		/// </summary>
		public CallPriority Priority
		{
			get
			{
				if ((m_sessionType == CallSessionTypes.EmergencyCall) || (m_sessionType == CallSessionTypes.EmergencyPhoneCall))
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

		public bool Interruptable
		{
			get
			{
				return m_interruptable;
			}
			set
			{
				m_interruptable = value;
			}
		}

		public bool Terminatable
		{
			get
			{
				return m_terminatable;
			}
			set
			{
				m_terminatable = value;
			}
		}

		public bool? Encrypted
		{
			get
			{
				return m_encrypted;
			}
			set
			{
				m_encrypted = value;
			}
		}

		public bool OpenChannelMode
		{
			get
			{
				return m_openChannelMode;
			}
			set
			{
				m_openChannelMode = value;
			}
		}

		public bool DuplexMode
		{
			get
			{
				return m_duplexMode;
			}
			set
			{
				m_duplexMode = value;
			}
		}

		public bool HasVideo
		{
			get
			{
				return m_hasVideo;
			}
			set
			{
				m_hasVideo = value;
			}
		}

		public bool MicrophoneActive
		{
			get
			{
				return m_microphoneActive;
			}
			set
			{
				m_microphoneActive = value;
			}
		}

		public bool SpeakerActive
		{
			get
			{
				return m_speakerActive;
			}
			set
			{
				m_speakerActive = value;
			}
		}

		public bool PlaybackMode
		{
			get
			{
				return m_playbackMode;
			}
			set
			{
				m_playbackMode = value;
			}
		}

		public AddressInfo PhoneAddress { get; set; }

		public ContactInfo Initializer
		{
			get
			{
				return m_initializer;
			}
			set
			{
				m_initializer = value;
			}
		}

		/// <summary>
		/// Returns null while inactive. When active and unset, it creates and stores a Broadcast
		/// contact with id 0 and the All caption, so this getter changes state. Because of this
		/// default, the call-kind checks below can read Target without a null check once Active is
		/// true.
		/// </summary>
		public ContactInfo Target
		{
			get
			{
				if (!m_active)
				{
					return null;
				}
				if (m_target == null)
				{
					m_target = new ContactInfo(ContactTypes.Broadcast, 0, Resources.Text_All);
				}
				return m_target;
			}
			set
			{
				m_target = value;
			}
		}

		/// <summary>
		/// Falls back to Target, so it inherits both the null result while inactive and the lazy
		/// broadcast default.
		/// </summary>
		public ContactInfo TargetCalled
		{
			get
			{
				return m_targetCalled ?? Target;
			}
			set
			{
				m_targetCalled = value;
			}
		}

		public List<int> TargetUsersID
		{
			get
			{
				return m_targetUsersId;
			}
			set
			{
				m_targetUsersId = value;
			}
		}

		public uint TransmitSSRC1
		{
			get
			{
				return m_transmitSSRC1;
			}
			set
			{
				m_transmitSSRC1 = value;
			}
		}

		public uint VideoSSRC1
		{
			get
			{
				return m_videoSSRC1;
			}
			set
			{
				m_videoSSRC1 = value;
			}
		}

		public CallMediaInfo Media1
		{
			get
			{
				return m_media1;
			}
			set
			{
				m_media1 = value;
			}
		}

		/// <summary>
		/// Clearing the first transmitter also resets its PTT priority to 0. Transmit2 has no
		/// matching priority.
		/// </summary>
		public ContactInfo Transmit1
		{
			get
			{
				if (!m_active)
				{
					return null;
				}
				return m_transmit1;
			}
			set
			{
				m_transmit1 = value;
                if (m_transmit1 == null)
                {
                    m_pttPriority1 = 0;
                }
			}
		}

		public byte PttPriority1
		{
			get
			{
				return m_pttPriority1;
			}
			set
			{
				m_pttPriority1 = value;
			}
		}

		public uint TransmitSSRC2
		{
			get
			{
				return m_transmitSSRC2;
			}
			set
			{
				m_transmitSSRC2 = value;
			}
		}

		public uint VideoSSRC2
		{
			get
			{
				return m_videoSSRC2;
			}
			set
			{
				m_videoSSRC2 = value;
			}
		}

		public CallMediaInfo Media2
		{
			get
			{
				return m_media2;
			}
			set
			{
				m_media2 = value;
			}
		}

		public ContactInfo Transmit2
		{
			get
			{
				if (!m_active)
				{
					return null;
				}
				return m_transmit2;
			}
			set
			{
				m_transmit2 = value;
			}
		}

		public uint ControlSSRC
		{
			get
			{
				return m_controlSSRC;
			}
			set
			{
				m_controlSSRC = value;
			}
		}

		/// <summary>
		/// Decided by contact types rather than session type. Initializer is not gated by Active,
		/// so a Phone initializer makes this true even on an inactive channel.
		/// </summary>
		public bool IsSipCall
		{
			get
			{
				if (Initializer?.ContactType == ContactTypes.Phone)
				{
					return true;
				}
				if (Target?.ContactType == ContactTypes.Phone)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Decided purely by session type, and only while active.
		/// </summary>
		public bool IsPhoneCall
		{
			get
			{
				return Active && (m_sessionType == CallSessionTypes.PrivatePhoneCall ||
						m_sessionType == CallSessionTypes.GroupPhoneCall ||
						m_sessionType == CallSessionTypes.EmergencyPhoneCall ||
						m_sessionType == CallSessionTypes.BroadcastPhoneCall ||
						m_sessionType == CallSessionTypes.SipCall);
			}
		}

		public bool IsIntercomCall
		{
			get
			{
				return Active && (m_sessionType == CallSessionTypes.Intercom);
			}
		}

		/// <summary>
		/// Intercom counts as private unless it targets a user group or broadcast. SipCall counts
		/// as private unless it targets a radio group. Target is dereferenced directly, which
		/// relies on the active-only lazy default.
		/// </summary>
		public bool IsPrivateCall
		{
			get
			{
				if (Active)
				{
					if ((m_sessionType == CallSessionTypes.PrivatePhoneCall) ||
						(m_sessionType == CallSessionTypes.PrivateCall) ||
						(m_sessionType == CallSessionTypes.RemoteMonitor))
					{
						return true;
					}
					else if (m_sessionType == CallSessionTypes.Intercom)
					{
						if ((Target.ContactType != ContactTypes.UserGroup) && (Target.ContactType != ContactTypes.Broadcast))
						{
							return true;
						}
					}
					else if (m_sessionType == CallSessionTypes.SipCall)
					{
						if (Target.ContactType != ContactTypes.RadioGroup)
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Intercom and SipCall count as group calls only with a nonzero group id. For example, an
		/// Intercom to UserGroup id 0 gives false here and true in IsAllCall.
		/// </summary>
		public bool IsGroupCall
		{
			get
			{
				if (Active)
				{
					if ((m_sessionType == CallSessionTypes.GroupCall) ||
						(m_sessionType == CallSessionTypes.EmergencyCall) ||
						(m_sessionType == CallSessionTypes.GroupPhoneCall) ||
						(m_sessionType == CallSessionTypes.EmergencyPhoneCall))
					{
						return true;
					}
					else if (m_sessionType == CallSessionTypes.Intercom)
					{
						if ((Target.ContactType == ContactTypes.UserGroup) && (Target.ContactId != 0))
						{
							return true;
						}
					}
					else if (m_sessionType == CallSessionTypes.SipCall)
					{
						if ((Target.ContactType == ContactTypes.RadioGroup) && (Target.ContactId != 0))
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		public bool IsEmergencyCall
		{
			get
			{
				return Active && ((m_sessionType == CallSessionTypes.EmergencyCall) ||
						(m_sessionType == CallSessionTypes.EmergencyPhoneCall));
			}
		}

		/// <summary>
		/// Besides broadcast session types, id 0 marks an all-call: an Intercom to a UserGroup 0 or
		/// to a Broadcast target, or a SipCall whose target is RadioGroup 0 or whose initializer is
		/// Radio 0.
		/// </summary>
		public bool IsAllCall
		{
			get
			{
				if (Active)
				{
					if ((m_sessionType == CallSessionTypes.BroadcastCall) ||
						(m_sessionType == CallSessionTypes.BroadcastPhoneCall))
					{
						return true;
					}
					else if (m_sessionType == CallSessionTypes.Intercom)
					{
						if ((Target.ContactType == ContactTypes.UserGroup) && (Target.ContactId == 0))
						{
							return true;
						}
						else if (Target.ContactType == ContactTypes.Broadcast)
						{
							return true;
						}
					}
					else if (m_sessionType == CallSessionTypes.SipCall)
					{
						if (((Target.ContactType == ContactTypes.RadioGroup) && (Target.ContactId == 0)) ||
							((Initializer.ContactType == ContactTypes.Radio) && (Initializer.ContactId == 0)))
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// A null Initializer makes the ?. comparison unequal to Radio, so the result is 0, as it
		/// is for any non-radio initializer.
		/// </summary>
		public int InitRadioID
		{
			get
			{
				if (Initializer?.ContactType != ContactTypes.Radio)
				{
					return 0;
				}
				return Initializer.ContactId;
			}
		}

		public int InitClientID
		{
			get
			{
				return (Initializer != null) ? Initializer.ClientId : 0;
			}
		}

		public string InitPhoneID
		{
			get
			{
				if (Initializer?.ContactType != ContactTypes.Phone)
				{
					return String.Empty;
				}
				return Initializer.ContactIdStr;
			}
		}

		public string InitCaption
		{
			get
			{
				return (Initializer != null) ? Initializer.Caption : String.Empty;
			}
		}

		public int TargetRadioID
		{
			get
			{
				if (Target?.ContactType != ContactTypes.Radio)
				{
					return 0;
				}
				return Target.ContactId;
			}
		}

		public int TargetClientID
		{
			get
			{
				return (Target != null) ? Target.ClientId : 0;
			}
		}

		public int TargetRadioGroupID
		{
			get
			{
				if (Target?.ContactType != ContactTypes.RadioGroup)
				{
					return 0;
				}
				return Target.ContactId;
			}
		}

		public int TargetUserID
		{
			get
			{
				if (Target == null || Target.ContactType != ContactTypes.User)
				{
					return 0;
				}
				return Target.ContactId;
			}
		}

		public int TargetUserGroupID
		{
			get
			{
				if (Target == null || Target.ContactType != ContactTypes.UserGroup)
				{
					return 0;
				}
				return Target.ContactId;
			}
		}

		/// <summary>
		/// Reads TargetCalled rather than Target, so the contact actually called supplies the
		/// number when it is set.
		/// </summary>
		public string TargetPhoneID
		{
			get
			{
				if (TargetCalled?.ContactType != ContactTypes.Phone)
				{
					return String.Empty;
				}
				return TargetCalled.ContactIdStr;
			}
		}

		public string TargetCaption
		{
			get
			{
				return (Target != null) ? Target.Caption : String.Empty;
			}
		}

		/// <summary>
		/// The field is read directly after checking Transmit1. Transmit1 is non-null only while
		/// active with a radio transmitter, so m_transmit1 is non-null here.
		/// </summary>
		public int TransmitRadio1ID
		{
			get
			{
				if (Transmit1?.ContactType != ContactTypes.Radio)
				{
					return 0;
				}
				return m_transmit1.ContactId;
			}
		}

		public int TransmitClient1ID
		{
			get
			{
				return Transmit1?.ClientId ?? 0;
			}
		}

		public string TransmitCaption1
		{
			get
			{
				return Transmit1?.Caption ?? String.Empty;
			}
		}

		public int TransmitRadio2ID
		{
			get
			{
				if (Transmit2?.ContactType != ContactTypes.Radio)
				{
					return 0;
				}
				return m_transmit2.ContactId;
			}
		}

		public int TransmitClient2ID
		{
			get
			{
				return Transmit2?.ClientId ?? 0;
			}
		}

		public string TransmitCaption2
		{
			get
			{
				return Transmit2?.Caption ?? String.Empty;
			}
		}

		/// <summary>
		/// Open means active and in one of the two active session states, whether or not anyone is
		/// transmitting.
		/// </summary>
		public bool IsOpen
		{
			get
			{
				return Active && ((State == SessionStates.ActiveNotTransmited) || (State == SessionStates.ActiveTransmited));
			}
		}

		/// <summary>
		/// IsTransmit and IsHangtime are complementary while active: one slot in use versus both
		/// slots empty. Both are false when inactive.
		/// </summary>
		public bool IsTransmit
		{
			get
			{
				return Active && ((Transmit1 != null) || (Transmit2 != null));
			}
		}

		public bool IsHangtime
		{
			get
			{
				return Active && ((Transmit1 == null) && (Transmit2 == null));
			}
		}

		/// <summary>
		/// An empty slot reports client id 0. For example, with Transmit1 from client 5 and
		/// Transmit2 empty, passing 0 returns true.
		/// </summary>
		public bool TestTransmitClient(int clientId)
		{
			if (!Active)
			{
				return false;
			}
			return (TransmitClient1ID == clientId) || (TransmitClient2ID == clientId);
		}

		#endregion

		#region IObjectSerializer members

		/// <summary>
		/// The ID is written as its 16 ToByteArray bytes, which deserializeId reads back with the
		/// same Guid byte order.
		/// </summary>
		protected override void serializeId(BinaryWriter writer)
		{
			writer.Write(ID.ToByteArray());
		}

		protected override void deserializeId(BinaryReader reader)
		{
			ID = new Guid(reader.ReadBytes(16));
		}

		/// <summary>
		/// Writes a presence boolean before the contact. readContact mirrors this and returns null
		/// when the flag is false.
		/// </summary>
		private void writeContact(BinaryWriter writer, ContactInfo contact)
		{
			writer.Write(contact != null);
			if (contact != null)
			{
				contact.Serialize(writer);
			}
		}

		private ContactInfo readContact(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				return new ContactInfo(reader);
			}
			return null;
		}

		/// <summary>
		/// Writes the whole record under this instance's lock, so a concurrent Active change cannot
		/// interleave with the writes. The base fields come first, then the ids, then the state
		/// header.
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			using (GALVETIX.Lock.LockManager.Lock(this))
			{
				base.Serialize(writer);

				writer.Write(m_systemId.ToByteArray());
				writer.Write(m_serviceId.ToByteArray());

				writer.Write(m_active);
				writer.Write((byte)m_state);
				writer.Write((byte)m_stateErrorCode);
				writer.Write(m_stateDescription);
				writer.Write((byte)m_sessionType);

				// Call details follow only for an active channel. An inactive record ends after
				// the session type byte.
				if (m_active)
				{
					writer.Write(m_callId.ToByteArray());
					writer.Write((byte)m_priority);
					writer.Write(m_interruptable);
					writer.Write(m_terminatable);
					// The nullable flag becomes a presence boolean followed by the value only when
					// it is present.
					writer.Write(m_encrypted != null);
					if (m_encrypted != null)
					{
						writer.Write(m_encrypted.Value);
					}
					writer.Write(m_openChannelMode);
					writer.Write(m_duplexMode);
					writer.Write(m_hasVideo);

					writeContact(writer, m_initializer);
					// Writes the field rather than the Target property, so a broadcast default
					// that was never read is written as absent.
					writeContact(writer, m_target);
					writeContact(writer, m_targetCalled);

					writer.Write(m_targetUsersId != null);
					if (m_targetUsersId != null)
					{
						// The count is narrowed to a ushort, and Deserialize reads exactly that
						// many Int32 values.
						writer.Write((ushort)m_targetUsersId.Count);
						foreach (var item in m_targetUsersId)
						{
							writer.Write(item);
						}
					}


					writer.Write(m_transmitSSRC1);
					// The reader already knows m_hasVideo from earlier in the same record, which
					// is what lets it skip these fields when they are absent.
					if (m_hasVideo)
					{
						writer.Write(m_videoSSRC1);
						(m_media1 ?? CallMediaInfo.Empty).Serialize(writer);
					}
					writeContact(writer, m_transmit1);
					writer.Write(m_pttPriority1);

					writer.Write(m_transmitSSRC2);
					if (m_hasVideo)
					{
						writer.Write(m_videoSSRC2);
						(m_media2 ?? CallMediaInfo.Empty).Serialize(writer);
					}
					writeContact(writer, m_transmit2);

					writer.Write(m_controlSSRC);
					
					writer.Write(m_microphoneActive);
					writer.Write(m_speakerActive);
					writer.Write(m_playbackMode);

					// Checks the session type read back from this record, so the SipCall tail is
					// written and read on the same condition.
					if (SessionType == CallSessionTypes.SipCall)
					{
						writer.Write(PhoneAddress != null);
						if (PhoneAddress != null)
						{
                            PhoneAddress.Serialize(writer);
                        }
						writer.Write(PhoneOwner ?? String.Empty);
                    }
                }
			}
		}
		
		/// <summary>
		/// Writes the same record as Serialize by default. The method is virtual so subclasses can
		/// write something else for the last state.
		/// </summary>
		public virtual void SerializeLastState(BinaryWriter writer)
		{
			Serialize(writer);
		}

		/// <summary>
		/// Reads fields in exactly the order Serialize writes them. Unlike Serialize, it takes no
		/// lock.
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			m_systemId = new Guid(reader.ReadBytes(16));
			m_serviceId = new Guid(reader.ReadBytes(16));

			m_active = reader.ReadBoolean();
			m_state = (SessionStates)reader.ReadByte();
			m_stateErrorCode = (ExceptionCodes)reader.ReadByte();
			m_stateDescription = reader.ReadString();
			m_sessionType = (CallSessionTypes)reader.ReadByte();
			// Active records carry the call block. Inactive ones are handled by ClearInternal in
			// the else branch.
			if (m_active)
			{
				m_callId = new Guid(reader.ReadBytes(16));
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
				m_duplexMode = reader.ReadBoolean();
				m_hasVideo = reader.ReadBoolean();

				m_initializer = readContact(reader);
				m_target = readContact(reader);
				m_targetCalled = readContact(reader);
				
				if (reader.ReadBoolean())
				{
					var count = reader.ReadUInt16();
					// The list is allocated with the count as its capacity, so a count of 0 yields
					// an empty list rather than null.
					m_targetUsersId = new List<int>(count);
					for (int i = 0; i < count; i++)
					{
						m_targetUsersId.Add(reader.ReadInt32());
					}
				}
				else
				{
					m_targetUsersId = null;
				}


				m_transmitSSRC1 = reader.ReadUInt32();
				if (m_hasVideo)
				{
					m_videoSSRC1 = reader.ReadUInt32();
					// Without video, m_videoSSRC1 and m_media1 are not read and keep whatever this
					// instance held before.
					m_media1 = new CallMediaInfo(reader);
				}
				m_transmit1 = readContact(reader);
				m_pttPriority1 = reader.ReadByte();

				m_transmitSSRC2 = reader.ReadUInt32();
				if (m_hasVideo)
				{
					m_videoSSRC2 = reader.ReadUInt32();
					m_media2 = new CallMediaInfo(reader);
				}
				m_transmit2 = readContact(reader);

				m_controlSSRC = reader.ReadUInt32();

				m_microphoneActive = reader.ReadBoolean();
				m_speakerActive = reader.ReadBoolean();
				m_playbackMode = reader.ReadBoolean();
                
				// A present address is created first and then filled from the reader. An absent
				// one is set to null.
				if (SessionType == CallSessionTypes.SipCall)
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
			else
			{
				// Resets call details for an inactive record, mapping a non-terminal state read
				// from the stream to Finished.
				ClearInternal();
			}
		}

		#endregion

		#region IObjectBase members

		/// <summary>
		/// Copies field by field while holding the source's lock. Contacts, media objects and
		/// PhoneAddress are shared by reference, and only the user-id list is duplicated. A source
		/// that is not a CallChannelInfo goes to the base implementation.
		/// </summary>
		protected override void UpdateInternal(IObjectBase<Guid> source)
		{
			CallChannelInfo srcCallChannel = source as CallChannelInfo;
			if (srcCallChannel != null)
			{
				using (GALVETIX.Lock.LockManager.Lock(srcCallChannel))
				{
					ID = srcCallChannel.ID;
					Name = srcCallChannel.Name;
					Description = srcCallChannel.Description;

					m_systemId = srcCallChannel.m_systemId;
					m_serviceId = srcCallChannel.ServiceId;

					m_active = srcCallChannel.m_active;
					m_callId = srcCallChannel.m_callId;
					m_state = srcCallChannel.m_state;
					m_stateErrorCode = srcCallChannel.m_stateErrorCode;
					m_stateDescription = srcCallChannel.m_stateDescription;

					m_sessionType = srcCallChannel.m_sessionType;
					m_interruptable = srcCallChannel.m_interruptable;
					m_terminatable = srcCallChannel.m_terminatable;
					m_encrypted = srcCallChannel.m_encrypted;
					m_openChannelMode = srcCallChannel.m_openChannelMode;
					m_duplexMode = srcCallChannel.m_duplexMode;
					m_hasVideo = srcCallChannel.m_hasVideo;
					
					m_priority = srcCallChannel.m_priority;
					m_initializer = srcCallChannel.m_initializer;
					m_target = srcCallChannel.m_target;
					m_targetCalled = srcCallChannel.m_targetCalled;

					// A new list is built so that later additions on either instance do not show
					// up in the other.
					m_targetUsersId = srcCallChannel.m_targetUsersId == null ? null : new List<int>(srcCallChannel.m_targetUsersId);

					m_transmitSSRC1 = srcCallChannel.m_transmitSSRC1;
					m_videoSSRC1 = srcCallChannel.m_videoSSRC1;
					m_media1 = srcCallChannel.m_media1;
					m_transmit1 = srcCallChannel.m_transmit1;
					m_pttPriority1 = srcCallChannel.m_pttPriority1;

					m_transmitSSRC2 = srcCallChannel.m_transmitSSRC2;
					m_videoSSRC2 = srcCallChannel.m_videoSSRC2;
					m_media2 = srcCallChannel.m_media2;
					m_transmit2 = srcCallChannel.m_transmit2;

					m_controlSSRC = srcCallChannel.m_controlSSRC;
					
					m_microphoneActive = srcCallChannel.m_microphoneActive;
					m_speakerActive = srcCallChannel.m_speakerActive;
					m_playbackMode = srcCallChannel.m_playbackMode;

					PhoneAddress = srcCallChannel.PhoneAddress;
					PhoneOwner = srcCallChannel.PhoneOwner;
				}
			}
			else
			{
				base.UpdateInternal(source);
			}
		}

		/// <summary>
		/// Terminal states such as Finished, Busy or Rejected are kept, and any other state becomes
		/// Finished, so ending an Initializing call yields Finished. SipCall and Intercom keep
		/// their session type and every other type becomes None. m_active, m_callId, the error
		/// code, the description and the ids are left untouched.
		/// </summary>
		protected virtual void ClearInternal()
		{
			if (m_state != SessionStates.Finished &&
				m_state != SessionStates.FinishedByError &&
				m_state != SessionStates.NotConnectTarget &&
				m_state != SessionStates.NotConnectTargetByTimeout &&
				m_state != SessionStates.Rejected &&
				m_state != SessionStates.Busy &&
				m_state != SessionStates.Interrupted)
			{
				m_state = SessionStates.Finished;
			}

			m_priority = CallPriority.Normal;

			if ((m_sessionType != CallSessionTypes.SipCall) && (m_sessionType != CallSessionTypes.Intercom))
			{
				m_sessionType = CallSessionTypes.None;
			}

			m_interruptable = false;
			m_terminatable = false;
			m_encrypted = null;

			m_openChannelMode = false;
			m_duplexMode = false;
			m_hasVideo = false;
			
			m_microphoneActive = false;
			m_speakerActive = false;
			m_playbackMode = false;

			m_initializer = null;
			m_target = null;
			m_targetCalled = null;

			m_targetUsersId = null;

			m_transmitSSRC1 = 0;
			m_videoSSRC1 = 0;
			m_media1 = null;
			m_transmit1 = null;
			m_pttPriority1 = 0;

			m_transmitSSRC2 = 0;
			m_videoSSRC2 = 0;
			m_media2 = null;
			m_transmit2 = null;

			m_controlSSRC = 0;

			PhoneAddress = null;
			PhoneOwner = String.Empty;
		}

		/// <summary>
		/// All three ids must match. other must not be null, since its properties are read without
		/// a check.
		/// </summary>
		public bool EqualsById(ICallChannelId other)
		{
			return (SystemId == other.SystemId) && (ServiceId == other.ServiceId) && (SessionId == other.SessionId);
		}

		#endregion

		/// <summary>
		/// Reads Target and TargetCalled through their properties, so dumping an active channel
		/// without a target shows, and also stores, the All broadcast default. The first
		/// transmitter's PTT priority is printed only in non-duplex mode.
		/// </summary>
		public override string Dump()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("=========================================");
			
			sb.AppendFormat("System ID: {0}", SystemId.ToString());
			sb.AppendLine();
			
			sb.AppendFormat("Service ID: {0}", ServiceId.ToString());
			sb.AppendLine();

			sb.AppendFormat("Session ID: {0}", SessionId.ToString());
			sb.AppendLine();

			sb.AppendFormat("Active: {0}", Active);
			sb.AppendLine();

			sb.AppendFormat("State: {0} {1}", State, StateDescription);
			sb.AppendLine();

			sb.AppendFormat("Call ID: {0}", CallId.ToString());
			sb.AppendLine();

			sb.AppendFormat("Call Type: {0}", SessionType);
			sb.AppendLine();

			sb.AppendFormat("Initializer: {0}", (Initializer?.ToString() ?? String.Empty));
			sb.AppendLine();

			sb.AppendFormat("Target: {0}", Target?.ToString() ?? String.Empty);
			sb.AppendLine();

            sb.AppendFormat("TargetReal: {0}", TargetCalled?.ToString() ?? String.Empty);
            sb.AppendLine();

            sb.AppendFormat("Transmit1: {0} {1}", TransmitSSRC1, Transmit1?.ToString() ?? String.Empty);
			if ((Transmit1 != null) && (!DuplexMode))
			{
				sb.Append("; PttPriority=" + PttPriority1.ToString());
			}
			sb.AppendLine();

			sb.AppendFormat("Transmit2: {0} {1}", TransmitSSRC2, Transmit2?.ToString() ?? String.Empty);
			sb.AppendLine();

			sb.AppendFormat("Microphone Active: {0}", MicrophoneActive);
			sb.AppendLine();

			sb.AppendFormat("Speaker Active: {0}", SpeakerActive);
			sb.AppendLine();

			sb.AppendLine("=========================================");

			return sb.ToString();
		}
	}
}
