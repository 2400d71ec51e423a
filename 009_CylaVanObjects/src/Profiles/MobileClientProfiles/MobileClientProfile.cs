/*
 * Holds the settings a mobile client gets from the server: location reporting, alarm types, call
 * permissions, channels and hardware keys. It moves them between three forms: a positional binary
 * stream, an XML element, and a database row whose data column carries that XML. The client type,
 * set at construction or read early from any stream, decides which sections exist. Messenger
 * profiles carry no alarms or channels, only MobileClient profiles carry the call permissions, and
 * only SOSClient profiles carry the four expiry times. Binary Serialize and Deserialize must write
 * and read fields in exactly the same order and under the same conditions, because nothing in the
 * stream marks where a section starts. Several getters derive their value from the client type, so
 * a raw field and its public property can differ.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using CylaVan.Objects.Location;
using CylaVan.Objects.Reports.Filters;
using CylaVan.Objects.Voice;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Network;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Profiles.MobileClientProfiles
{
	/// <summary>
	/// Value equality goes through Equals(MobileClientProfile). UpdateProperties copies one profile
	/// onto another and fills each list with newly constructed elements, so the two profiles never
	/// hold the same element instance.
	/// </summary>
	public class MobileClientProfile : BaseDefaultProfile, IEquatable<MobileClientProfile>
	{
		private MobileClientTypes m_clientType;
		/// <summary>
		/// Stored unmasked. The Modes property masks it with AllModes on every read and write, so
		/// bits that do not fit the current client type can stay in the field but are never seen
		/// through the property.
		/// </summary>
		private MobileClientModes m_modes = MobileClientModes.AllMobileClient;

		private bool m_locationGpsUsed = true;
		/// <summary>
		/// Interval fields are clamped only when read through their getters. The binary and XML
		/// writers use the raw field and truncate it to whole seconds.
		/// </summary>
		private TimeSpan m_locationGpsInterval = TimeSpan.FromSeconds(60);
		private TimeSpan m_locationGpsEmergencyInterval = TimeSpan.FromSeconds(60);
		private bool m_locationIndoorUsed = false;
		private TimeSpan m_locationIndoorInterval = TimeSpan.FromSeconds(30);
		private TimeSpan m_locationIndoorEmergencyInterval = TimeSpan.FromSeconds(30);
		private byte m_beaconCount = 1;
		private List<BeaconFilterInfo> m_beaconFilter = new List<BeaconFilterInfo>();
		private GpsPriority m_gpsPriority;
		private bool m_saveGpsToDatabase = true;
		private bool m_locationMonitor;
		private bool m_allowDisableLocation = true;

		private bool m_useGpsAutoCorrect = true;
		/// <summary>
		/// Readonly, so the instance is never replaced. Copying and deserializing change its
		/// contents through Update, DeserializeFull, Deserialize or SetDisabled.
		/// </summary>
		private readonly GPSCorrectParams m_gpsCorrectParams = new GPSCorrectParams();

		/// <summary>
		/// The typed constructor fills this for every type except Messenger. Each Deserialize
		/// clears it and refills it.
		/// </summary>
		private readonly List<EmergencyEvents> m_alarmTypes = new List<EmergencyEvents>();
		private bool m_alarmMonitor;
		private int m_loneWorkerId;
		/// <summary>
		/// Defaults to Start|Stop|Reset, which is 1|2|4 = 7. It is sent as a single byte.
		/// </summary>
		private Actions m_loneWorkerActions = Actions.Start | Actions.Stop | Actions.Reset;

		private bool m_allowRemoteMonitor = true;
		/// <summary>
		/// The binary form sends this as a ushort count of seconds, so only whole seconds up to
		/// 65535 survive a round trip.
		/// </summary>
		private TimeSpan m_remoteMonitorTimeout = TimeSpan.FromSeconds(30);

		private bool m_allowPrivateHalfDuplexCalls = true;
		private bool m_allowPrivateFullDuplexCalls = true;
		private bool m_allowPrivateVideoCalls = true;
		private bool m_allowPhoneCalls = true;
		private bool m_allowInitializeCalls = true;
		private bool m_allowGroupCalls = true;
		private bool m_allowChangeHomeGroup = true;
		private bool m_allowChangeMonitorGroup = true;
		private bool m_allowChangeSafetyActivation = true;
		private bool m_allowRecordAudio;
		private bool m_deleteSavedAudio;

		private MobileChannelInfoCollection m_channels = new MobileChannelInfoCollection();

		private VideoQualities m_videoQuality = VideoQualities.Normal;

		private List<MobileKeyInfo> m_buttons = new List<MobileKeyInfo>();


		/// <summary>
		/// The four ExpiredMinTime values are sent only for SOSClient profiles, as whole seconds.
		/// With the defaults they go out as 600, 1800, 3600 and 86400.
		/// </summary>
		public TimeSpan ExpiredMinTimeActivity { get; set; } = TimeSpan.FromMinutes(10);

		public TimeSpan ExpiredMinTimeInfo { get; set; } = TimeSpan.FromMinutes(30);

		public TimeSpan ExpiredMinTimeWarning { get; set; } = TimeSpan.FromHours(1);

		public TimeSpan ExpiredMinTimeAlarm { get; set; } = TimeSpan.FromHours(24);


		/// <summary>
		/// Leaves the client type at its default value and Modes at AllMobileClient from the field
		/// initializer. Unlike the typed constructor, it adds no alarm types, channels or keys.
		/// </summary>
		public MobileClientProfile()
		{
			ID = 0;
		}

		public MobileClientProfile(MobileClientTypes clientType)
		{
			ID = 0;
			// ClientType is set before Modes because the Modes setter masks the value with
			// AllModes, which is computed from the client type.
			ClientType = clientType;
			switch (clientType)
			{
				case MobileClientTypes.MobileClient:
					Modes = MobileClientModes.AllMobileClient;
					break;
				case MobileClientTypes.SOSClient:
					Modes = MobileClientModes.Sos;
					// SOS clients start with seven fixed keys, each pairing a key id with the
					// function it raises. The list keeps the order in which they are added here,
					// not id order.
					Buttons.Add(new MobileKeyInfo
					{
						Id = 7,
						Type = MobileKeyTypes.RTT,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 6,
						Type = MobileKeyTypes.LONEWORKER,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 3,
						Type = MobileKeyTypes.ALARM_FIRE,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 4,
						Type = MobileKeyTypes.ALARM_POLICE,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 1,
						Type = MobileKeyTypes.ALARM_AID,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 5,
						Type = MobileKeyTypes.INFO,
					});
					Buttons.Add(new MobileKeyInfo
					{
						Id = 2,
						Type = MobileKeyTypes.ALARM_EMG,
					});
					break;
				case MobileClientTypes.Messenger:
					Modes = MobileClientModes.AllBTMessenger;
					break;
				default:
					break;
			}
			// Every non-Messenger type gets six alarm types and MobileClient adds a seventh. Each
			// of them also gets one default channel on the intercom system with group 0.
			if (clientType != MobileClientTypes.Messenger)
			{
				m_alarmTypes.Add(EmergencyEvents.Emergency);
				m_alarmTypes.Add(EmergencyEvents.MedicalEmergency);
				m_alarmTypes.Add(EmergencyEvents.FireEmergency);
				m_alarmTypes.Add(EmergencyEvents.LoneWorker);
				m_alarmTypes.Add(EmergencyEvents.IntercomControlEmergencyStarted);
				m_alarmTypes.Add(EmergencyEvents.IntercomControlEmergencyRestored);
				if (clientType == MobileClientTypes.MobileClient)
				{
					m_alarmTypes.Add(EmergencyEvents.PoliceEmergency);
				}

				m_channels.Add(new MobileChannelInfo
				{
					IsDefault = true,
					SystemId = BelneLin.Constants.C_INTERCOM_SYSTEM_ID,
					GroupId = 0,
				});
			}
		}

		public MobileClientProfile(MobileClientProfile source)
		{
			Update(source);
		}

		/// <summary>
		/// Field initializers run before this body, so any section the stream skips for this client
		/// type keeps its default value.
		/// </summary>
		public MobileClientProfile(BinaryReader reader)
		{
			Deserialize(reader);
		}
		public override BelneLin.Common.ObjectType ObjectType => BelneLin.Common.ObjectType.MobileClientProfile;

		/// <summary>
		/// Тип профайла
		/// </summary>
		public MobileClientTypes ClientType
		{
			get { return m_clientType; }
			set
			{
				m_clientType = value;
			}
		}

		public AuthMethods LoginType => AuthMethods.Guid;

		public string LoginId => string.Empty;

		/// <summary>
		/// The set of modes the current client type may use. An unrecognised client type yields
		/// None, which makes Modes read as None whatever is stored.
		/// </summary>
		public MobileClientModes AllModes
		{
			get
			{
				switch (m_clientType)
				{
					case MobileClientTypes.Messenger:
						return MobileClientModes.AllBTMessenger;
					case MobileClientTypes.SOSClient:
						return MobileClientModes.Sos;
					case MobileClientTypes.MobileClient:
						return MobileClientModes.AllMobileClient;
					default:
						return MobileClientModes.None;
				}
			}
		}

		/// <summary>
		/// Режим работы
		/// </summary>
		public MobileClientModes Modes
		{
			// Because both sides are masked, changing ClientType after setting Modes can hide
			// stored bits. Switching back to a type that allows them makes them visible again.
			get { return m_modes & AllModes; }
			set { m_modes = value & AllModes; }
		}




		public bool LocationGpsUsed
		{
			get { return m_locationGpsUsed; }
			set { m_locationGpsUsed = value; }
		}

		public TimeSpan LocationGpsInterval
		{
			get
			{
				// Casting TotalSeconds to int truncates. For example, 0.5 s becomes 0 and reads as
				// Zero, -5 s falls below 1 and reads as 1 s, and two days (172800 s) reads as
				// 86400 s. Values in range come back unchanged, fractions included.
				if ((int)m_locationGpsInterval.TotalSeconds == 0)
					return TimeSpan.Zero;
				if ((int)m_locationGpsInterval.TotalSeconds < 1)
					return TimeSpan.FromSeconds(1);
				if ((int)m_locationGpsInterval.TotalSeconds > 86400)
					return TimeSpan.FromSeconds(86400);
				return m_locationGpsInterval;
			}
			set { m_locationGpsInterval = value; }
		}

		public TimeSpan LocationGpsEmergencyInterval
		{
			get
			{
				// Same clamp as LocationGpsInterval: zero stays zero, anything below one second
				// reads as one second, and anything above a day reads as a day.
				if ((int)m_locationGpsEmergencyInterval.TotalSeconds == 0)
					return TimeSpan.Zero;
				if ((int)m_locationGpsEmergencyInterval.TotalSeconds < 1)
					return TimeSpan.FromSeconds(1);
				if ((int)m_locationGpsEmergencyInterval.TotalSeconds > 86400)
					return TimeSpan.FromSeconds(86400);
				return m_locationGpsEmergencyInterval;
			}
			set { m_locationGpsEmergencyInterval = value; }
		}

		public bool LocationIndoorUsed
		{
			get { return m_locationIndoorUsed; }
			set { m_locationIndoorUsed = value; }
		}

		public TimeSpan LocationIndoorInterval
		{
			get
			{
				// Same clamp as the GPS intervals, applied to the indoor trigger interval.
				if ((int)m_locationIndoorInterval.TotalSeconds == 0)
					return TimeSpan.Zero;
				if ((int)m_locationIndoorInterval.TotalSeconds < 1)
					return TimeSpan.FromSeconds(1);
				if ((int)m_locationIndoorInterval.TotalSeconds > 86400)
					return TimeSpan.FromSeconds(86400);
				return m_locationIndoorInterval;
			}
			set { m_locationIndoorInterval = value; }
		}

		public TimeSpan LocationIndoorEmergencyInterval
		{
			get
			{
				// Same clamp as the other intervals, applied to the indoor emergency interval.
				if ((int)m_locationIndoorEmergencyInterval.TotalSeconds == 0)
					return TimeSpan.Zero;
				if ((int)m_locationIndoorEmergencyInterval.TotalSeconds < 1)
					return TimeSpan.FromSeconds(1);
				if ((int)m_locationIndoorEmergencyInterval.TotalSeconds > 86400)
					return TimeSpan.FromSeconds(86400);
				return m_locationIndoorEmergencyInterval;
			}
			set { m_locationIndoorEmergencyInterval = value; }
		}

		public byte BeaconCount
		{
			get { return m_beaconCount; }
			set { m_beaconCount = value; }
		}

		/// <summary>
		/// Returned as the live list, so callers edit it in place. Equals and both serializers read
		/// it directly.
		/// </summary>
		public List<BeaconFilterInfo> BeaconFilter => m_beaconFilter;

		public GpsPriority GpsPriority
		{
			get { return m_gpsPriority; }
			set { m_gpsPriority = value; }
		}

		public bool SaveGpsToDatabase
		{
			get { return m_saveGpsToDatabase; }
			set { m_saveGpsToDatabase = value; }
		}

		public bool LocationMonitor
		{
			get { return m_locationMonitor; }
			set { m_locationMonitor = value; }
		}

		public bool AllowDisableLocation
		{
			// An SOSClient never reports that location may be disabled, whatever the field holds.
			// The field itself is still serialized as stored.
			get { return m_clientType != MobileClientTypes.SOSClient && m_allowDisableLocation; }
			set { m_allowDisableLocation = value; }
		}

		public bool UseGpsAutoCorrect
		{
			get { return m_useGpsAutoCorrect; }
			set { m_useGpsAutoCorrect = value; }
		}

		public GPSCorrectParams GpsCorrectParams => m_gpsCorrectParams;

		public List<EmergencyEvents> AlarmTypes => m_alarmTypes;

		public bool AlarmMonitor
		{
			get { return m_alarmMonitor; }
			set { m_alarmMonitor = value; }
		}

		public int LoneWorkerId
		{
			get { return m_loneWorkerId; }
			set { m_loneWorkerId = value; }
		}

		public Actions LoneWorkerActions
		{
			get { return m_loneWorkerActions; }
			set { m_loneWorkerActions = value; }
		}

		public bool AllowRemoteMonitor
		{
			get { return m_allowRemoteMonitor; }
			set { m_allowRemoteMonitor = value; }
		}

		public TimeSpan RemoteMonitorTimeout
		{
			get { return m_remoteMonitorTimeout; }
			set { m_remoteMonitorTimeout = value; }
		}

		public bool AllowPrivateHalfDuplexCalls
		{
			get { return m_allowPrivateHalfDuplexCalls; }
			set { m_allowPrivateHalfDuplexCalls = value; }
		}

		public bool AllowPrivateFullDuplexCalls
		{
			// Only a MobileClient can report true. For other types the stored flag is kept, and
			// that stored flag is what UpdateProperties and Equals use.
			get { return m_allowPrivateFullDuplexCalls && m_clientType == MobileClientTypes.MobileClient; }
			set { m_allowPrivateFullDuplexCalls = value; }
		}

		public bool AllowPrivateVideoCalls
		{
			// Like full-duplex calls, only a MobileClient can report true. The video quality is
			// serialized only when the raw flag is set.
			get { return m_allowPrivateVideoCalls && m_clientType == MobileClientTypes.MobileClient; }
			set { m_allowPrivateVideoCalls = value; }
		}

		public bool AllowPhoneCalls
		{
			get { return m_allowPhoneCalls; }
			set { m_allowPhoneCalls = value; }
		}

		public bool AllowInitializeCalls
		{
			get { return m_allowInitializeCalls; }
			set { m_allowInitializeCalls = value; }
		}

		public bool AllowGroupCalls
		{
			get { return m_allowGroupCalls; }
			set { m_allowGroupCalls = value; }
		}

		public bool AllowChangeHomeGroup
		{
			get { return m_allowChangeHomeGroup; }
			set { m_allowChangeHomeGroup = value; }
		}

		public bool AllowChangeMonitorGroup
		{
			get { return m_allowChangeMonitorGroup; }
			set { m_allowChangeMonitorGroup = value; }
		}

		public bool AllowChangeSafetyActivation
		{
			get { return m_allowChangeSafetyActivation; }
			set { m_allowChangeSafetyActivation = value; }
		}

		public bool AllowRecordAudio
		{
			get
			{
				return m_allowRecordAudio;
			}
			set
			{
				m_allowRecordAudio = value;
			}
		}

		public bool DeleteSavedAudio
		{
			get
			{
				return m_deleteSavedAudio;
			}
			set
			{
				m_deleteSavedAudio = value;
			}
		}

		/// <summary>
		/// Оперативные группы
		/// <para/>
		/// Количество одновременно выбранных групп мин. 1
		/// <para/>
		/// Доступывыбора каналов
		/// </summary>
		public MobileChannelInfoCollection Channels => m_channels;

		/// <summary>
		/// Видео - Разрешение
		/// </summary>
		public VideoQualities VideoQuality
		{
			get { return m_videoQuality; }
			set { m_videoQuality = value; }
		}

		/// <summary>
		/// One byte, sent in the binary and XML forms only for non-Messenger types.
		/// </summary>
		public byte PttPriority { get; set; }

		/// <summary>
		/// Live list of keys. Both readers clear it and rebuild it for every client type.
		/// </summary>
		public List<MobileKeyInfo> Buttons => m_buttons;


		/// <summary>
		/// Copies every setting from source between BeginUpdate and EndUpdate. The finally block
		/// runs EndUpdate even when a step throws, so the bracket is always closed. Raw fields are
		/// copied rather than properties, so unclamped intervals and type-masked flags carry over
		/// exactly as stored. The ExpiredMinTime values, IsDefault and ID are not copied here.
		/// </summary>
		public void UpdateProperties(MobileClientProfile source)
		{
			BeginUpdate();
			try
			{
				Name = source.Name;
				Description = source.Description;

				m_clientType = source.m_clientType;
				m_modes = source.m_modes;
				m_gpsPriority = source.m_gpsPriority;
				m_locationMonitor = source.m_locationMonitor;
				m_allowDisableLocation = source.m_allowDisableLocation;

				m_locationGpsUsed = source.m_locationGpsUsed;
				m_locationGpsInterval = source.m_locationGpsInterval;
				m_locationGpsEmergencyInterval = source.m_locationGpsEmergencyInterval;
				m_saveGpsToDatabase = source.m_saveGpsToDatabase;

				m_useGpsAutoCorrect = source.m_useGpsAutoCorrect;
				m_gpsCorrectParams.Update(source.m_gpsCorrectParams);

				m_locationIndoorUsed = source.m_locationIndoorUsed;
				m_locationIndoorInterval = source.m_locationIndoorInterval;
				m_locationIndoorEmergencyInterval = source.m_locationIndoorEmergencyInterval;

				m_beaconCount = source.m_beaconCount;
				// Each list is cleared and refilled with newly constructed elements, so this
				// profile and source never share a BeaconFilterInfo, MobileChannelInfo or
				// MobileKeyInfo instance.
				m_beaconFilter.Clear();
				foreach (var beacon in source.m_beaconFilter)
					m_beaconFilter.Add(new BeaconFilterInfo(beacon));

				m_alarmTypes.Clear();
				// Enum values are copied by value, so AddRange is enough here.
				m_alarmTypes.AddRange(source.m_alarmTypes);
				m_alarmMonitor = source.m_alarmMonitor;
				m_loneWorkerId = source.m_loneWorkerId;
				m_loneWorkerActions = source.m_loneWorkerActions;

				m_allowRemoteMonitor = source.m_allowRemoteMonitor;
				m_remoteMonitorTimeout = source.m_remoteMonitorTimeout;

				m_allowPrivateHalfDuplexCalls = source.m_allowPrivateHalfDuplexCalls;
				m_allowPrivateFullDuplexCalls = source.m_allowPrivateFullDuplexCalls;
				m_allowPrivateVideoCalls = source.m_allowPrivateVideoCalls;
				m_allowPhoneCalls = source.m_allowPhoneCalls;
				m_allowGroupCalls = source.m_allowGroupCalls;
				m_allowInitializeCalls = source.m_allowInitializeCalls;
				m_allowChangeHomeGroup = source.m_allowChangeHomeGroup;
				m_allowChangeMonitorGroup = source.m_allowChangeMonitorGroup;
				m_allowChangeSafetyActivation = source.m_allowChangeSafetyActivation;
				m_allowRecordAudio = source.m_allowRecordAudio;
				m_deleteSavedAudio = source.m_deleteSavedAudio;

				m_videoQuality = source.m_videoQuality;

				PttPriority = source.PttPriority;

				m_channels.Clear();
				foreach (var channel in source.m_channels)
					m_channels.Add(new MobileChannelInfo(channel));

				m_buttons.Clear();
				foreach (var button in source.m_buttons)
					m_buttons.Add(new MobileKeyInfo(button));
			}
			finally
			{
				EndUpdate();
			}
		}


		/// <summary>
		/// Compares settings by value, and a setting guarded by a flag counts only when that flag
		/// is on. Each flag is compared before the settings it guards, so once it matches both
		/// sides agree on it and the guarded checks stay symmetric. For example, with GPS off on
		/// both sides, differing GPS intervals still compare equal, while GPS on in one and off in
		/// the other is unequal. Modes are compared as stored, before masking. The ExpiredMinTime
		/// values, IsDefault and ID take no part.
		/// </summary>
		public bool Equals(MobileClientProfile other)
		{
			return this.Name == other.Name &&
			       this.Description == other.Description &&
			       this.m_clientType == other.m_clientType &&
			       this.m_modes == other.m_modes &&
			       this.m_gpsPriority == other.m_gpsPriority &&
			       this.m_locationMonitor == other.m_locationMonitor &&
			       this.m_allowDisableLocation == other.m_allowDisableLocation &&
			       this.m_locationGpsUsed == other.m_locationGpsUsed &&
			       (!this.m_locationGpsUsed || this.m_locationGpsInterval == other.m_locationGpsInterval) &&
			       (!this.m_locationGpsUsed || this.m_locationGpsEmergencyInterval == other.m_locationGpsEmergencyInterval) &&
			       (!this.m_locationGpsUsed || this.m_saveGpsToDatabase == other.m_saveGpsToDatabase) &&
			       (!this.m_locationGpsUsed || this.m_useGpsAutoCorrect == other.m_useGpsAutoCorrect) &&
			       (!this.m_locationGpsUsed || !this.m_useGpsAutoCorrect || this.m_gpsCorrectParams.Equals(other.m_gpsCorrectParams)) &&
			       this.m_locationIndoorUsed == other.m_locationIndoorUsed &&
			       (!this.m_locationIndoorUsed || this.m_locationIndoorInterval == other.m_locationIndoorInterval) &&
			       (!this.m_locationIndoorUsed || this.m_locationIndoorEmergencyInterval == other.m_locationIndoorEmergencyInterval) &&
			       (!this.m_locationIndoorUsed || this.m_beaconCount == other.m_beaconCount) &&
			       (!this.m_locationIndoorUsed || EnumHelper.Equals<BeaconFilterInfo>(this.m_beaconFilter, other.m_beaconFilter)) &&
			       this.m_allowRemoteMonitor == other.m_allowRemoteMonitor &&
			       (!this.m_allowRemoteMonitor || this.m_remoteMonitorTimeout.Equals(other.m_remoteMonitorTimeout)) &&
			       this.m_allowPrivateHalfDuplexCalls == other.m_allowPrivateHalfDuplexCalls &&
			       this.m_allowPrivateFullDuplexCalls == other.m_allowPrivateFullDuplexCalls &&
			       this.m_allowPrivateVideoCalls == other.m_allowPrivateVideoCalls &&
			       this.m_allowPhoneCalls == other.m_allowPhoneCalls &&
			       this.m_allowGroupCalls == other.m_allowGroupCalls &&
			       this.m_allowInitializeCalls == other.m_allowInitializeCalls &&
			       this.m_allowChangeHomeGroup == other.m_allowChangeHomeGroup &&
			       this.m_allowChangeMonitorGroup == other.m_allowChangeMonitorGroup &&
			       this.m_allowChangeSafetyActivation == other.m_allowChangeSafetyActivation &&
			       this.m_alarmMonitor == other.m_alarmMonitor &&
			       this.m_allowRecordAudio == other.m_allowRecordAudio &&
			       this.m_deleteSavedAudio == other.m_deleteSavedAudio &&
			       (!this.m_allowPrivateVideoCalls || this.m_videoQuality == other.m_videoQuality) &&
			       this.m_channels.EqualsByValues(other.m_channels) &&
			       this.m_alarmTypes.EqualsByValues(other.m_alarmTypes) &&
			       this.m_buttons.EqualsByValues(other.m_buttons) &&
			       this.m_loneWorkerId == other.m_loneWorkerId &&
			       this.m_loneWorkerActions == other.m_loneWorkerActions &&
			       this.PttPriority == other.PttPriority;
		}

		#region Serialize & Deserialize

		/// <summary>
		/// Writes the profile after the base fields, under the lock LockManager gives for this
		/// instance until the using block ends. The layout is positional: Deserialize(BinaryReader)
		/// reads the same fields in the same order under the same conditions. Any field added,
		/// removed or moved here must change there too, or every later field is misread.
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				base.Serialize(writer);

				// IsDefault comes first. The reader combines it with the client type to set ID.
				writer.Write(this.IsDefault);
				writer.Write((byte)m_clientType);
				// Modes is written masked by AllModes, so bits outside the current type's set are
				// dropped from the stream.
				writer.Write((uint)Modes);

				{
					writer.Write(m_locationGpsUsed);
					if (m_locationGpsUsed)
					{
						// Raw intervals are truncated to whole seconds by the uint cast, so 60.9 s
						// goes out as 60.
						writer.Write((uint)m_locationGpsInterval.TotalSeconds);
						writer.Write((uint)m_locationGpsEmergencyInterval.TotalSeconds);
						writer.Write(m_saveGpsToDatabase);

						writer.Write(m_useGpsAutoCorrect);
						if (m_useGpsAutoCorrect)
						{
							// Correction parameters appear only when both GPS and auto-correct are
							// on, and the reader checks the same two flags.
							m_gpsCorrectParams.SerializeFull(writer);
						}
					}
					writer.Write(m_locationIndoorUsed);
					if (m_locationIndoorUsed)
					{
						writer.Write((uint)m_locationIndoorInterval.TotalSeconds);
						writer.Write((uint)m_locationIndoorEmergencyInterval.TotalSeconds);
						writer.Write(m_beaconCount);
						// Both the beacon count and the filter count take one byte each, so the
						// format holds at most 255 filters.
						writer.Write((byte)m_beaconFilter.Count);
						foreach (var bf in m_beaconFilter)
							bf.Serialize(writer);
					}

					// These three location fields are written for every client type, whether or
					// not GPS or indoor location is on.
					writer.Write((byte)m_gpsPriority);
					writer.Write(m_locationMonitor);
					writer.Write(m_allowDisableLocation);
				}

				if (m_clientType != MobileClientTypes.Messenger)
				{
					// Start of the section written for every type except Messenger. The alarm
					// count and each alarm type take one byte each.
					writer.Write((byte)m_alarmTypes.Count);
					foreach (var alarm in m_alarmTypes)
						writer.Write((byte)alarm);
					writer.Write(m_allowChangeSafetyActivation);

					{
						// для SOS клиента передача параметров не требуется
						if (m_clientType != MobileClientTypes.SOSClient)
						{
							writer.Write(m_alarmMonitor);
						}

						writer.Write(PttPriority);

						writer.Write(m_allowRemoteMonitor);
						if (m_allowRemoteMonitor)
							writer.Write((ushort)m_remoteMonitorTimeout.TotalSeconds);

						if (m_clientType == MobileClientTypes.MobileClient)
						{
							writer.Write(m_allowPrivateHalfDuplexCalls);
							writer.Write(m_allowPrivateFullDuplexCalls);
							writer.Write(m_allowPrivateVideoCalls);
							writer.Write(m_allowPhoneCalls);
							writer.Write(m_allowGroupCalls);
							writer.Write(m_allowInitializeCalls);
							writer.Write(m_allowChangeHomeGroup);
							writer.Write(m_allowChangeMonitorGroup);


							writer.Write(m_allowRecordAudio);
							// DeleteSavedAudio is written only when recording is not allowed. The
							// reader mirrors this with a short-circuit.
							if (!m_allowRecordAudio)
							{
								writer.Write(m_deleteSavedAudio);
							}

							// Video quality is written only when video calls are allowed, judged
							// by the raw field.
							if (m_allowPrivateVideoCalls)
							{
								writer.Write((byte)m_videoQuality);
							}
							writer.Write(m_loneWorkerId);
							writer.Write((byte)m_loneWorkerActions);
						}

						// The channel count is a ushort, and each channel writes its own block
						// after it.
						writer.Write((ushort)m_channels.Count);
						foreach (var channel in m_channels)
							channel.Serialize(writer);
					}
				}

				// Keys are written for every client type, Messenger included.
				writer.Write((ushort)m_buttons.Count);
				foreach (var button in m_buttons)
					button.Serialize(writer);


				// The SOS expiry times end the stream as whole seconds, so the 24-hour default is
				// written as 86400.
				if (m_clientType == MobileClientTypes.SOSClient)
				{
					writer.Write((uint)ExpiredMinTimeActivity.TotalSeconds);
					writer.Write((uint)ExpiredMinTimeInfo.TotalSeconds);
					writer.Write((uint)ExpiredMinTimeWarning.TotalSeconds);
					writer.Write((uint)ExpiredMinTimeAlarm.TotalSeconds);
				}
			}
		}

		/// <summary>
		/// Reads the layout written by Serialize(BinaryWriter), field for field. Fields in sections
		/// the stream omits keep whatever this instance held before. The exceptions are the alarm
		/// list, the channel list and the remote-monitor pair, which are reset first.
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);

				IsDefault = reader.ReadBoolean();
				m_clientType = (MobileClientTypes)reader.ReadByte();
				// A default profile gets the negative of its client type as ID: a type whose
				// numeric value is n gives ID -n.
				if (IsDefault)
					ID = -(int)m_clientType;
				// Stored raw. The Modes getter applies the type mask when it is read.
				m_modes = (MobileClientModes)reader.ReadUInt32();

				m_locationGpsUsed = reader.ReadBoolean();
				if (m_locationGpsUsed)
				{
					m_locationGpsInterval = TimeSpan.FromSeconds(reader.ReadUInt32());
					m_locationGpsEmergencyInterval = TimeSpan.FromSeconds(reader.ReadUInt32());
					m_saveGpsToDatabase = reader.ReadBoolean();
					m_useGpsAutoCorrect = reader.ReadBoolean();
					if (m_useGpsAutoCorrect)
					{
						m_gpsCorrectParams.DeserializeFull(reader);
					}
					else
					{
						// With auto-correct off, the parameters are put into their disabled state
						// instead of keeping earlier values.
						m_gpsCorrectParams.SetDisabled();
					}
				}
				m_locationIndoorUsed = reader.ReadBoolean();
				if (m_locationIndoorUsed)
				{
					m_locationIndoorInterval = TimeSpan.FromSeconds(reader.ReadUInt32());
					m_locationIndoorEmergencyInterval = TimeSpan.FromSeconds(reader.ReadUInt32());
					m_beaconCount = reader.ReadByte();
					var cnt = reader.ReadByte();
					// The filter list is cleared only when the indoor section is present.
					// Otherwise the previous filters stay.
					m_beaconFilter.Clear();
					for (int i = 0; i < cnt; i++)
						m_beaconFilter.Add(new BeaconFilterInfo(reader));
				}

				m_gpsPriority = (GpsPriority)reader.ReadByte();
				m_locationMonitor = reader.ReadBoolean();
				m_allowDisableLocation = reader.ReadBoolean();

				// Reset before the type check, so a Messenger profile ends with no alarms, no
				// channels and the remote-monitor defaults of true and 30 s. Its stream carries
				// none of these.
				m_alarmTypes.Clear();
				m_channels.Clear();
				m_allowRemoteMonitor = true;
				m_remoteMonitorTimeout = TimeSpan.FromSeconds(30);
				if (m_clientType != MobileClientTypes.Messenger)
				{
					var alarmCount = reader.ReadByte();
					for (int i = 0; i < alarmCount; i++)
						m_alarmTypes.Add((EmergencyEvents)reader.ReadByte());
					m_allowChangeSafetyActivation = reader.ReadBoolean();

					{
						// для SOS клиента передача параметров не требуется
						if (m_clientType != MobileClientTypes.SOSClient)
						{
							m_alarmMonitor = reader.ReadBoolean();
						}

						PttPriority = reader.ReadByte();

						m_allowRemoteMonitor = reader.ReadBoolean();
						if (m_allowRemoteMonitor)
							m_remoteMonitorTimeout = TimeSpan.FromSeconds(reader.ReadUInt16());

						if (m_clientType == MobileClientTypes.MobileClient)
						{
							m_allowPrivateHalfDuplexCalls = reader.ReadBoolean();
							m_allowPrivateFullDuplexCalls = reader.ReadBoolean();
							m_allowPrivateVideoCalls = reader.ReadBoolean();
							m_allowPhoneCalls = reader.ReadBoolean();
							m_allowGroupCalls = reader.ReadBoolean();
							m_allowInitializeCalls = reader.ReadBoolean();
							m_allowChangeHomeGroup = reader.ReadBoolean();
							m_allowChangeMonitorGroup = reader.ReadBoolean();
							m_allowRecordAudio = reader.ReadBoolean();
							// Operand order matters here. ReadBoolean runs only when recording is
							// not allowed, which matches the writer. Swapping the operands would
							// read a byte the writer never wrote when recording is allowed.
							m_deleteSavedAudio = !m_allowRecordAudio && reader.ReadBoolean();
							if (m_allowPrivateVideoCalls)
							{
								// Without video calls the stored quality is kept, not reset.
								m_videoQuality = (VideoQualities)reader.ReadByte();
							}
							m_loneWorkerId = reader.ReadInt32();
							m_loneWorkerActions = (Actions)reader.ReadByte();
						}

						var channelCount = reader.ReadUInt16();
						for (int i = 0; i < channelCount; i++)
						{
							var item = new MobileChannelInfo();
							item.Deserialize(reader);
							m_channels.Add(item);
						}
					}
				}

				// Keys are read for every type and fully replace the list.
				var btnCount = reader.ReadUInt16();
				m_buttons.Clear();
				for (int i = 0; i < btnCount; i++)
				{
					var item = new MobileKeyInfo();
					item.Deserialize(reader);
					m_buttons.Add(item);
				}

				if (m_clientType == MobileClientTypes.SOSClient)
				{
					ExpiredMinTimeActivity = TimeSpan.FromSeconds(reader.ReadUInt32());
					ExpiredMinTimeInfo = TimeSpan.FromSeconds(reader.ReadUInt32());
					ExpiredMinTimeWarning = TimeSpan.FromSeconds(reader.ReadUInt32());
					ExpiredMinTimeAlarm = TimeSpan.FromSeconds(reader.ReadUInt32());
				}
			}
		}

		#endregion

		#region XML

		/// <summary>
		/// Writes the profile as attributes and child elements of node. Unlike the binary form the
		/// XML is keyed by name, so Deserialize(XmlElement) can fall back to current values for any
		/// missing attribute. Conditions mostly follow the binary form. The differences are that
		/// LocationMonitor is left out for SOSClient, and AllowPrivateVideoCalls is written only
		/// when full-duplex calls are allowed.
		/// </summary>
		public override void Serialize(XmlElement node)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ClientType", (int)m_clientType);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Modes", (uint)Modes);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocationGpsUsed", m_locationGpsUsed);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocationIndoorUsed", m_locationIndoorUsed);
			// GpsPriority is stored as its byte value widened to int.
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "GpsPriority", (int)(byte)m_gpsPriority);
			if (m_clientType != MobileClientTypes.SOSClient)
			{
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocationMonitor", m_locationMonitor);
			}
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowDisableLocation", m_allowDisableLocation);

			if (m_locationGpsUsed || m_locationIndoorUsed)
			{
				if (m_locationGpsUsed)
				{
					var elementLocationGps = XmlHelper.AppendElement(node.OwnerDocument, node, "LocationGps");
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationGps, "TriggerInterval", (int)m_locationGpsInterval.TotalSeconds);
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationGps, "EmergencyInterval", (int)m_locationGpsEmergencyInterval.TotalSeconds);
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationGps, "SaveToDatabase", m_saveGpsToDatabase);
					// The Correction element and its Used flag are written whenever GPS is on. The
					// parameters go inside it only when Used is true.
					var elementGpsCorrection = XmlHelper.AppendElement(node.OwnerDocument, elementLocationGps, "Correction");
					XmlHelper.AppendAttribute(elementGpsCorrection.OwnerDocument, elementGpsCorrection, "Used", m_useGpsAutoCorrect);
					if (m_useGpsAutoCorrect)
					{
						m_gpsCorrectParams.Serialize(elementGpsCorrection);
					}
				}
				if (m_locationIndoorUsed)
				{
					var elementLocationIndoor = XmlHelper.AppendElement(node.OwnerDocument, node, "LocationIndoor");
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationIndoor, "TriggerInterval", (int)m_locationIndoorInterval.TotalSeconds);
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationIndoor, "EmergencyInterval", (int)m_locationIndoorEmergencyInterval.TotalSeconds);
					XmlHelper.AppendAttribute(node.OwnerDocument, elementLocationIndoor, "BeaconCount", m_beaconCount);
					// The BeaconFilter element is written even when no filters exist, with one
					// Filter child per filter.
					var elementBeacons = XmlHelper.AppendElement(node.OwnerDocument, elementLocationIndoor, "BeaconFilter");
					foreach (var bf in m_beaconFilter)
					{
						var elementBeaconFilter = XmlHelper.AppendElement(node.OwnerDocument, elementBeacons, "Filter");
						bf.Serialize(elementBeaconFilter);
					}
				}
			}

			if (m_clientType != MobileClientTypes.Messenger)
			{
				// Alarm types become a single attribute that ListToString builds from their
				// numeric values.
				XmlHelper.AppendAttribute(
					node.OwnerDocument,
					node,
					"Alarms",
					ConverterString.ListToString(m_alarmTypes, v => ((int)v).ToString()));

				{
					{
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "PttPriority", PttPriority);
					}

					XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowRemoteMonitor", m_allowRemoteMonitor);
					if (m_allowRemoteMonitor)
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "RemoteMonitorTimeout", (int)m_remoteMonitorTimeout.TotalSeconds);

					if (m_clientType == MobileClientTypes.MobileClient)
					{
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowPrivateHalfDuplexCalls", m_allowPrivateHalfDuplexCalls);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowPrivateFullDuplexCalls", m_allowPrivateFullDuplexCalls);
						// The video permission is written only when full-duplex calls are allowed.
						// The reader forces it to false otherwise.
						if (m_allowPrivateFullDuplexCalls)
						{
							XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowPrivateVideoCalls", m_allowPrivateVideoCalls);
						}

						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowPhoneCalls", m_allowPhoneCalls);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowGroupCalls", m_allowGroupCalls);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowInitializeCalls", m_allowInitializeCalls);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowChangeHomeGroup", m_allowChangeHomeGroup);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowChangeMonitorGroup", m_allowChangeMonitorGroup);

						XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowRecordAudio", m_allowRecordAudio);
						if (!m_allowRecordAudio)
						{
							XmlHelper.AppendAttribute(node.OwnerDocument, node, "DeleteSavedAudio", m_deleteSavedAudio);
						}

						if (m_allowPrivateVideoCalls)
						{
							XmlHelper.AppendAttribute(node.OwnerDocument, node, "VideoQuality", (byte)m_videoQuality);
						}

						XmlHelper.AppendAttribute(node.OwnerDocument, node, "LoneWorker", m_loneWorkerId);
						XmlHelper.AppendAttribute(node.OwnerDocument, node, "LoneWorkerActions", (int)m_loneWorkerActions);
					}

					XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowChangeSafetyActivation", m_allowChangeSafetyActivation);

					{
						// для SOS клиента передача параметров не требуется
						if (m_clientType != MobileClientTypes.SOSClient)
						{
							XmlHelper.AppendAttribute(node.OwnerDocument, node, "AlarmMonitor", m_alarmMonitor);
						}
					}

					// The Channels element is always written for non-Messenger types, even when it
					// has no channels.
					var elementChannels = XmlHelper.AppendElement(node.OwnerDocument, node, "Channels");
					foreach (var channel in m_channels)
					{
						var elementChannel = XmlHelper.AppendElement(elementChannels.OwnerDocument, elementChannels, "Channel");
						channel.Serialize(elementChannel);
					}
				}
			}

			// The Keys element is left out when there are no keys, and the reader then ends with
			// an empty key list.
			if (m_buttons.Count > 0)
			{
				var elementKeys = XmlHelper.AppendElement(node.OwnerDocument, node, "Keys");
				foreach (var button in m_buttons)
				{
					var elementKey = XmlHelper.AppendElement(node.OwnerDocument, elementKeys, "Key");
					button.Serialize(elementKey);
				}
			}

			if (m_clientType == MobileClientTypes.SOSClient)
			{
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "ExpiredMinTimeActivity", (uint)ExpiredMinTimeActivity.TotalSeconds);
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "ExpiredMinTimeInfo", (uint)ExpiredMinTimeInfo.TotalSeconds);
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "ExpiredMinTimeWarning", (uint)ExpiredMinTimeWarning.TotalSeconds);
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "ExpiredMinTimeAlarm", (uint)ExpiredMinTimeAlarm.TotalSeconds);
			}
		}

		/// <summary>
		/// Reads what Serialize(XmlElement) writes. Most attributes fall back to the value this
		/// instance already holds, so reading sparse XML keeps the defaults set by the constructor.
		/// Lists are the exception: they are cleared and rebuilt.
		/// </summary>
		public override void Deserialize(XmlElement node)
		{
			// The client type is read first because most later sections depend on it. Its fallback
			// is the current type.
			m_clientType = (MobileClientTypes)XmlHelper.TryGetAttributeInt(node, "ClientType", (int)ClientType);
			// Assigned to the raw field without masking. The Modes getter applies the type mask
			// when it is read.
			m_modes = (MobileClientModes)XmlHelper.TryGetAttributeUInt(node, "Modes", (uint)m_modes);
			m_locationGpsUsed = XmlHelper.TryGetAttributeBoolean(node, "LocationGpsUsed", LocationGpsUsed);
			m_locationIndoorUsed = XmlHelper.TryGetAttributeBoolean(node, "LocationIndoorUsed", LocationIndoorUsed);
			m_gpsPriority = (GpsPriority)(byte)XmlHelper.TryGetAttributeInt(node, "GpsPriority", (int)(byte)GpsPriority);
			// For SOSClient the current LocationMonitor value is kept, matching the writer that
			// leaves it out.
			if (m_clientType != MobileClientTypes.SOSClient)
			{
				m_locationMonitor = XmlHelper.TryGetAttributeBoolean(node, "LocationMonitor", LocationMonitor);
			}
			m_allowDisableLocation = XmlHelper.TryGetAttributeBoolean(node, "AllowDisableLocation", m_allowDisableLocation);


			if (m_locationGpsUsed)
			{
				var elementLocationGps = node.SelectSingleNode("LocationGps") as XmlElement;
				if (elementLocationGps != null)
				{
					// Goes through the property setter, which stores the value as given. The clamp
					// applies only when the value is read.
					LocationGpsInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(elementLocationGps, "TriggerInterval", (int)m_locationGpsInterval.TotalSeconds));
					// When EmergencyInterval is absent, the fallback is the current trigger
					// interval field.
					LocationGpsEmergencyInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(elementLocationGps, "EmergencyInterval", (int)m_locationGpsInterval.TotalSeconds));
					// bool.Parse accepts True or False in any letter case and throws on anything
					// else. The fallback string is the current flag written with the invariant
					// culture.
					m_saveGpsToDatabase = bool.Parse(XmlHelper.GetAttributeValue(elementLocationGps, "SaveToDatabase", m_saveGpsToDatabase.ToString(System.Globalization.CultureInfo.InvariantCulture)));

					var elementGpsCorrection = elementLocationGps.SelectSingleNode("Correction") as XmlElement;
					// If the Correction element is missing, the auto-correct flag and its
					// parameters keep their previous values.
					if (elementGpsCorrection != null)
					{
						m_useGpsAutoCorrect = XmlHelper.TryGetAttributeBoolean(elementGpsCorrection, "Used", false);
						if (m_useGpsAutoCorrect)
						{
							m_gpsCorrectParams.Deserialize(elementGpsCorrection);
						}
						else
						{
							m_gpsCorrectParams.SetDisabled();
						}
					}
				}
			}

			if (m_locationIndoorUsed)
			{
				var elementLocationIndoor = node.SelectSingleNode("LocationIndoor") as XmlElement;
				if (elementLocationIndoor != null)
				{
					LocationIndoorInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(elementLocationIndoor, "TriggerInterval", (int)m_locationIndoorInterval.TotalSeconds));
					LocationIndoorEmergencyInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(elementLocationIndoor, "EmergencyInterval", (int)m_locationIndoorInterval.TotalSeconds));
					// The int is cast to byte, so an attribute value of 300 becomes 44.
					BeaconCount = (byte)XmlHelper.TryGetAttributeInt(elementLocationIndoor, "BeaconCount", BeaconCount);
					var elementBeacons = elementLocationIndoor.SelectSingleNode("BeaconFilter") as XmlElement;
					if (elementBeacons != null)
					{
						m_beaconFilter.Clear();
						// The filter list is replaced only when a BeaconFilter element exists, and
						// only element nodes are turned into filters.
						foreach (XmlNode elementFilter in elementBeacons.SelectNodes("Filter"))
							if (elementFilter is XmlElement)
							{
								var bf = new BeaconFilterInfo();
								bf.Deserialize((XmlElement)elementFilter);
								m_beaconFilter.Add(bf);
							}
					}
				}
			}

			m_alarmTypes.Clear();
			m_channels.Clear();
			if (m_clientType != MobileClientTypes.Messenger)
			{
				if (XmlHelper.AttributeExists(node, "Alarms"))
				{
					// Each entry goes through int.Parse, which throws on non-numeric text, and is
					// then cast to byte before becoming an alarm type.
					m_alarmTypes.AddRange(ConverterString.StringToList(
						XmlHelper.GetAttributeValue(node, "Alarms", string.Empty),
						v => (EmergencyEvents)(byte)int.Parse(v)));
				}
				else
				{
					// Without an Alarms attribute, these four alarm types are used.
					m_alarmTypes.Add(EmergencyEvents.Emergency);
					m_alarmTypes.Add(EmergencyEvents.MedicalEmergency);
					m_alarmTypes.Add(EmergencyEvents.FireEmergency);
					m_alarmTypes.Add(EmergencyEvents.LoneWorker);
				}


				{
					{
						PttPriority = (byte)XmlHelper.TryGetAttributeInt(node, "PttPriority", PttPriority);
					}
					m_allowRemoteMonitor = XmlHelper.TryGetAttributeBoolean(node, "AllowRemoteMonitor", m_allowRemoteMonitor);
					// The timeout is read only when remote monitoring is allowed. Otherwise the
					// previous timeout stays.
					if (m_allowRemoteMonitor)
						m_remoteMonitorTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "RemoteMonitorTimeout", (int)m_remoteMonitorTimeout.TotalSeconds)); 

					if (m_clientType == MobileClientTypes.MobileClient)
					{
						m_allowPrivateHalfDuplexCalls = XmlHelper.TryGetAttributeBoolean(node, "AllowPrivateHalfDuplexCalls", AllowPrivateHalfDuplexCalls);
						m_allowPrivateFullDuplexCalls = XmlHelper.TryGetAttributeBoolean(node, "AllowPrivateFullDuplexCalls", AllowPrivateFullDuplexCalls);

						// Video calls can be on only when full-duplex calls are on. With full
						// duplex off, the attribute is not read at all. Its fallback is the
						// full-duplex flag.
						m_allowPrivateVideoCalls = m_allowPrivateFullDuplexCalls && XmlHelper.TryGetAttributeBoolean(node, "AllowPrivateVideoCalls", m_allowPrivateFullDuplexCalls);
						m_allowPhoneCalls = XmlHelper.TryGetAttributeBoolean(node, "AllowPhoneCalls", AllowPhoneCalls);
						m_allowGroupCalls = XmlHelper.TryGetAttributeBoolean(node, "AllowGroupCalls", AllowGroupCalls);
						m_allowInitializeCalls = XmlHelper.TryGetAttributeBoolean(node, "AllowInitializeCalls", AllowInitializeCalls);
						m_allowChangeHomeGroup = XmlHelper.TryGetAttributeBoolean(node, "AllowChangeHomeGroup", AllowChangeHomeGroup);
						m_allowChangeMonitorGroup = XmlHelper.TryGetAttributeBoolean(node, "AllowChangeMonitorGroup", AllowChangeMonitorGroup);

						m_allowRecordAudio = XmlHelper.TryGetAttributeBoolean(node, "AllowRecordAudio", AllowRecordAudio);
						// Same short-circuit as the binary reader: DeleteSavedAudio ends false
						// whenever recording is allowed.
						m_deleteSavedAudio = !m_allowRecordAudio && XmlHelper.TryGetAttributeBoolean(node, "DeleteSavedAudio", m_deleteSavedAudio);

						if (m_allowPrivateVideoCalls)
						{
							m_videoQuality = (VideoQualities)(byte)XmlHelper.TryGetAttributeInt(node, "VideoQuality", (byte)m_videoQuality);
						}

						m_loneWorkerId = XmlHelper.TryGetAttributeInt(node, "LoneWorker", m_loneWorkerId);
						m_loneWorkerActions = (Actions)XmlHelper.TryGetAttributeInt(node, "LoneWorkerActions", (int)m_loneWorkerActions);
					}
					m_allowChangeSafetyActivation = XmlHelper.TryGetAttributeBoolean(node, "AllowChangeSafetyActivation", AllowChangeSafetyActivation);
					{

						if (m_clientType != MobileClientTypes.SOSClient)
						{
							m_alarmMonitor = XmlHelper.TryGetAttributeBoolean(node, "AlarmMonitor", m_alarmMonitor);
						}
					}
					var elementChannels = node.SelectSingleNode("Channels") as XmlElement;
					if (elementChannels != null)
					{
						foreach (var elementChannel in elementChannels.SelectNodes("Channel").OfType<XmlElement>())
						{
							var item = new MobileChannelInfo();
							item.Deserialize(elementChannel);
							m_channels.Add(item);
						}
					}
				}

				// An empty or missing channel list is replaced by the same default intercom
				// channel, group 0, that the typed constructor adds. After this a non-Messenger
				// profile always has at least one channel.
				if (m_channels.Count == 0)
				{
					m_channels.Add(new MobileChannelInfo
					{
						IsDefault = true,
						SystemId = BelneLin.Constants.C_INTERCOM_SYSTEM_ID,
						GroupId = 0,
					});
				}
			}

			// Keys are cleared for every type before reading, so a missing Keys element leaves no
			// keys.
			m_buttons.Clear();
			var elementButtons = node.SelectSingleNode("Keys") as XmlElement;
			if (elementButtons != null)
			{
				foreach (XmlElement elementButton in elementButtons.SelectNodes("Key"))
				{
					var item = new MobileKeyInfo();
					item.Deserialize(elementButton);
					m_buttons.Add(item);
				}
			}

			if (m_clientType == MobileClientTypes.SOSClient)
			{
				// Each fallback is the current value in whole seconds.
				ExpiredMinTimeActivity = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeUInt(node, "ExpiredMinTimeActivity", (uint)ExpiredMinTimeActivity.TotalSeconds));
				ExpiredMinTimeInfo = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeUInt(node, "ExpiredMinTimeInfo", (uint)ExpiredMinTimeInfo.TotalSeconds));
				ExpiredMinTimeWarning = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeUInt(node, "ExpiredMinTimeWarning", (uint)ExpiredMinTimeWarning.TotalSeconds));
				ExpiredMinTimeAlarm = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeUInt(node, "ExpiredMinTimeAlarm", (uint)ExpiredMinTimeAlarm.TotalSeconds));
			}
		}

		#endregion

		#region Database

		public void Serialize(TrboCommand cmd)
		{
			var document = new XmlDocument();
			var node = XmlHelper.MarkingXmlDocument(document);
			Serialize(node);

			cmd.RemoveParameters();
			cmd.AddParameter("@id", ID); // Primary key
			cmd.AddParameter("@name", Name);
			cmd.AddParameter("@description", Description);
			cmd.AddParameter("@is_default", IsDefault);
			// Client type maps to ProfileType. Any type other than SOSClient or Messenger is
			// stored as MobileClient.
			if (m_clientType == MobileClientTypes.SOSClient)
			{
				cmd.AddParameter("@profileType", (byte)ProfileType.SOSClient);
			}
			else if (m_clientType == MobileClientTypes.Messenger)
			{
				cmd.AddParameter("@profileType", (byte)ProfileType.Messenger);
			}
			else
			{
				cmd.AddParameter("@profileType", (byte)ProfileType.MobileClient);
			}
			cmd.AddParameter("@data", document.OuterXml);
		}

		/// <summary>
		/// Reads one row: the plain columns first, then the XML in the data column through
		/// Deserialize(XmlElement).
		/// </summary>
		public void Deserialize(DbDataReader reader)
		{
			Name = Convert.ToString(reader["name"]);
			Description = Convert.ToString(reader["description"]);
			IsDefault = Convert.ToBoolean(reader["is_default"]);
			ID = Convert.ToInt32(reader["id"]);

			XmlDocument document = new XmlDocument();
			document.LoadXml(Convert.ToString(reader["data"]));
			Deserialize(document.DocumentElement);
			// ID is overridden after the XML is read because the client type it depends on comes
			// from that XML. For a default row, the stored id is replaced by the negative type
			// value.
			if (IsDefault)
				ID = -(int)ClientType;
		}

		#endregion

		/// <summary>
		/// Values combine bitwise, so Start|Reset is 5. The profile stores them in one byte.
		/// </summary>
		[Flags]
		public enum Actions
		{
			Start = 1,
			Stop = 2,
			Reset = 4,
		}

		#region BeaconFilterInfo

		/// <summary>
		/// A beacon filter defined by a UUID alone. Equality, text form and both serialized forms
		/// use only Uuid.
		/// </summary>
		public class BeaconFilterInfo : IEquatable<BeaconFilterInfo>
		{
			public Guid Uuid { get; set; } = Guid.Empty;

			public BeaconFilterInfo()
			{
			}

			public BeaconFilterInfo(BeaconFilterInfo source)
			{
				Update(source);
			}

			public BeaconFilterInfo(BinaryReader reader)
			{
				Deserialize(reader);
			}

			public void Update(BeaconFilterInfo source)
			{
				Uuid = source.Uuid;
			}

			public bool Equals(BeaconFilterInfo other)
			{
				return Uuid.Equals(other.Uuid);
			}

			public override string ToString()
			{
				return Uuid.ToString();
			}

			public bool IsEmpty => Uuid.Equals(Guid.Empty);

			#region Serialize and Deserialize

			public void Serialize(BinaryWriter writer)
			{
				// Writes exactly 16 bytes in ToByteArray order. new Guid(byte[]) in Deserialize
				// reads the same order back, so the value round-trips.
				writer.Write(Uuid.ToByteArray(), 0, 16);
			}

			public void Deserialize(BinaryReader reader)
			{
				// At the end of the stream ReadBytes can return fewer than 16 bytes, and the Guid
				// constructor then throws ArgumentException.
				Uuid = new Guid(reader.ReadBytes(16));
			}

			#endregion

			#region XML

			public void Serialize(XmlElement node)
			{
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "Uuid", Uuid);
			}

			public void Deserialize(XmlElement node)
			{
				// Guid.Parse throws on text that is not a Guid. A missing attribute falls back to
				// the current Uuid.
				Uuid = Guid.Parse(XmlHelper.GetAttributeValue(node, "Uuid", Uuid.ToString()));
			}

			#endregion
		}

		#endregion
	}
}
