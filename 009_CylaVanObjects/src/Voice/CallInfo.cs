/*
 * Models one voice call, with its parties, state, timing, recording references, channels,
 * transmits, actions and conference members, and the helper records that travel with it. A
 * CallInfo is built from call parameters, read back from a binary stream, or loaded from a
 * database row. The binary layout splits on state: open calls carry channels, transmits and
 * conference data, while closed calls carry duration, result and recording fields. Serialize and
 * Deserialize must therefore keep the same field order. CallTransmitInfo and CallMediaInfo write
 * themselves into the same stream. For an open call, Duration is measured live from Created until
 * Clear closes the call and freezes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using CylaVan.Objects.Messages;
using GALVETIX.Lock;
using static GALVETIX.Logger.Settings;
using BelneLin.Common.Enums;
using BelneLin.Objects;
using BelneLin.Status;
using GALVETIX.Time;
using BelneLin.Helpers;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.Voice
{
    /// <summary>
    /// Keyed by a Guid ID; the binary and database loaders overwrite nearly every field, so these
    /// defaults matter mainly for objects made by the parameterless constructor.
    /// </summary>
    public class CallInfo : ObjectBase<Guid>
    {
        /// <summary>
        /// Creation time; while the call is open, Duration is measured from this value.
        /// </summary>
        private DateTimeEx          m_created               = DateTimeEx.Now;
        private TimeSpan            m_duration              = TimeSpan.Zero;
        private Guid                m_systemId              = Guid.Empty;
        private string              m_systemName            = string.Empty;
        /// <summary>
        /// Starting as Closed means a fresh object reports the stored m_duration, zero, rather than
        /// a live elapsed time.
        /// </summary>
        private CallStates          m_state                 = CallStates.Closed;
        private string              m_stateDescription      = string.Empty;
        private CallResults         m_result                = CallResults.Missed;
        private CallTypes           m_callType              = CallTypes.Private;
        private CallModes           m_callMode              = CallModes.HalfDuplex;
        private CallPriority        m_priority              = CallPriority.Normal;
        /// <summary>
        /// Stays null until Initialize or a loader runs; Serialize and the generated Name
        /// dereference the initializer directly, so it must be set before either is used.
        /// </summary>
        private ContactInfo         m_initializer           = null;
        private ContactInfo         m_target                = null;
        /// <summary>
        /// Null means no list, which differs from an empty list; Serialize writes a presence flag
        /// so the reader can restore null.
        /// </summary>
        private List<int>           m_targetUsersId         = null;
        /// <summary>
        /// When this is null, TargetCalled falls back to Target.
        /// </summary>
        private ContactInfo         m_targetCalled          = null;
        private long                m_notifyMessageId       = 0;
        private TimeSpan            m_recordOffset          = TimeSpan.Zero;
        private TimeSpan            m_recordDuration        = TimeSpan.Zero;
        private string              m_audioRecordId         = string.Empty;
        private Guid                m_conferenceId          = Guid.Empty;
        /// <summary>
        /// Exposed only for conference calls and created lazily by the ConferenceMembers getter.
        /// </summary>
        private List<ConferenceMemberInfo> m_conferenceMembers = null;

        private int m_loadedFromRadioId = 0;	/** Id ретранслятора, с которого была загружена запись */

        private bool m_hasTranscription = false;    /** Наличие транскрибации */
        private string m_transcription = string.Empty;   /** Транскрибация */
        

        /// <summary>
        /// These lists are get-only; UpdateInternal and Deserialize refill them in place, so
        /// references held elsewhere stay attached to this call.
        /// </summary>
        public List<CallChannelId> Channels { get; } = new List<CallChannelId>(1);
        public List<CallTransmitInfo> Transmits { get; } = new List<CallTransmitInfo>();
        public List<CallActionInfo> Actions { get; } = new List<CallActionInfo>();

        public CallInfo()
        {
        }

        /// <summary>
        /// Reads the whole object, so the stream must be positioned at the start of data written by
        /// Serialize.
        /// </summary>
        public CallInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public CallInfo(IDataRecord record)
        {
            Deserialize(record);
        }

        /// <summary>
        /// Gives the new call a fresh Guid, then sets the called contact to the just-copied target,
        /// so TargetCalled starts out as the addressed contact.
        /// </summary>
        public CallInfo(CallTypes type, CallPriority priority, ContactInfo initializer, ContactInfo target, List<int> targetUsersId)
        {
            ID = Guid.NewGuid();
            Initialize(type, priority, initializer, target, targetUsersId);
            m_targetCalled = Target;
        }

        /// <summary>
        /// Builds a call with a given start and length but no target-user list; because the state
        /// stays Closed, Duration returns the duration passed in.
        /// </summary>
        public CallInfo(CallTypes type, CallPriority priority, ContactInfo initializer, ContactInfo target, DateTimeEx created, TimeSpan duration)
        {
            ID = Guid.NewGuid();
            Initialize(type, priority, initializer, target, null);
            m_targetCalled = Target;
            Created = created;
            Duration = duration;
        }

        /// <summary>
        /// Wraps both contacts in new ContactInfo objects built from the arguments and stores the
        /// target-user ids in a new list. A ClientId of Int32.MaxValue is stored as 0. A null list
        /// stays null. m_targetCalled is not touched here; the constructors set it afterwards.
        /// </summary>
        public virtual void Initialize(CallTypes type, CallPriority priority, ContactInfo initializer, ContactInfo target, List<int> targetUsersId)
        {
            m_callType = type;
            m_priority = priority;
            m_initializer = new ContactInfo(initializer);
            if (m_initializer.ClientId == Int32.MaxValue) 
                m_initializer.ClientId = 0;
            m_target = new ContactInfo(target);
            if (m_target.ClientId == Int32.MaxValue) 
                m_target.ClientId = 0;
            // Reset first so that calling Initialize again with a null list drops any earlier one.
            m_targetUsersId = null;
            if (targetUsersId != null)
            {
                m_targetUsersId = new List<int>(targetUsersId);
            }
        }

        /// <summary>
        /// Row id taken from the "id" column; it is also carried in the binary stream right after
        /// the base data.
        /// </summary>
        public Int64 DbId { get; set; } = 0;

        public override ObjectType ObjectType => ObjectType.CallInfo;

        #region IObjectBase
        /// <summary>
        /// An explicit base name wins; otherwise the name is built as "type: description". For
        /// example, a non-conference call with type text T, initializer caption A and target
        /// caption B gives T: 'A' &lt;Name_Called&gt; 'B'.
        /// </summary>
        public override string Name
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(base.Name))
                {
                    return base.Name;
                }

                string sType;
                // A priority value of zero gets the System session label, whatever the mode.
                if (Priority == 0)
                {
                    sType = EnumLocalizer2.Localize(CallSessionTypes.System);
                }
                else if(CallMode == CallModes.Phone && ((Target?.IsEmpty)??false))
                {
                    sType = Resources.CallType_Recording;
                }
                else
                {
                    sType = EnumLocalizer2.Localize(CallType, Priority, CallMode);
                }


                string sDescription;
                // A conference description uses only the initializer caption; Initializer must be
                // non-null in every branch.
                if (CallType == CallTypes.Conference)
                {
                    sDescription = "'" + Initializer.Caption + "' " + Resources.Text_CreateConference;
                }
                else if (Target != null && !Target.IsEmpty)
                {
                    sDescription = "'" + Initializer.Caption + "' " + Resources.Name_Called + " '" + Target.Caption + "'";
                }
                else
                {
                    sDescription = "'" + Initializer.Caption + "'";
                }

                // Every branch above starts sDescription with a quote, so it is never blank and
                // the ": " separator is always added.
                return sType + (String.IsNullOrWhiteSpace(sDescription) ? String.Empty : ": " + sDescription);
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Copies every field from another CallInfo. Contacts and the target-user list are shared
        /// by reference. The three lists are cleared and refilled with the source's elements. A
        /// source of any other type goes to the base implementation.
        /// </summary>
        protected override void UpdateInternal(IObjectBase<Guid> source)
        {
            if (source is CallInfo callInfo)
            {
                ID = callInfo.ID;
                // The source's Name getter may return generated text; assigning it stores a fixed
                // string in base.Name, which from then on wins over the generated form.
                Name = callInfo.Name;
                Description = callInfo.Description;
                m_created = callInfo.m_created;                
                m_duration = callInfo.m_duration;
                m_state = callInfo.m_state;
                m_stateDescription = callInfo.m_stateDescription;
                m_result = callInfo.m_result;
                m_callType = callInfo.m_callType;
                m_priority = callInfo.m_priority;
                m_callMode = callInfo.m_callMode;
                m_initializer = callInfo.m_initializer;
                m_target = callInfo.m_target;
                m_targetCalled = callInfo.m_targetCalled;
                m_targetUsersId = callInfo.m_targetUsersId;
                Comment = callInfo.Comment;
                m_hasTranscription = callInfo.m_hasTranscription;
                m_transcription = callInfo.m_transcription;
                m_systemId = callInfo.m_systemId;
                m_systemName = callInfo.m_systemName;
                m_notifyMessageId = callInfo.m_notifyMessageId;
                m_recordOffset = callInfo.m_recordOffset;
                m_recordDuration = callInfo.m_recordDuration;
                m_audioRecordId = callInfo.m_audioRecordId;
                m_loadedFromRadioId = callInfo.m_loadedFromRadioId;
                m_conferenceId = callInfo.m_conferenceId;
                Channels.Clear();
                Channels.AddRange(callInfo.Channels);
                Transmits.Clear();
                Transmits.AddRange(callInfo.Transmits);
                Actions.Clear();
                Actions.AddRange(callInfo.Actions);
                // m_callType was copied above, so the getter reflects the source's type. When it
                // is not Conference, both sides return null and the ?. operators skip the refill.
                ConferenceMembers?.Clear();
                ConferenceMembers?.AddRange(callInfo.ConferenceMembers);
            }
            else
            {
                base.UpdateInternal(source);
            }
        }

        public DateTimeEx Created
        {
            get { return m_created; }
            private set { m_created = value; }
        }

        /// <summary>
        /// For an open call, returns the time elapsed from Created to now; for example, created at
        /// 10:00:00 and read at 10:00:45 gives 45 seconds. A closed call returns the stored value.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (m_state != CallStates.Closed)
                {
                    var dtx = DateTimeEx.Now;
                    // A creation time in the future is pulled back to now, so an open call never
                    // reports a negative duration.
                    if (m_created > dtx)
                    {
                        m_created = dtx;
                    }
                    return DateTimeEx.Now - m_created;
                }
                return m_duration;
            }
            protected set { m_duration = value; }
        }

        #endregion IObjectBase

        /// <summary>
        /// Closes the call and freezes its duration as now minus Created. Lists and the result are
        /// left as they are. Exceptions are logged, not rethrown.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Serialize also locks this object through LockManager while it writes.
                using (LockManager.Lock(this))
                {
                    m_state = CallStates.Closed;
                    m_duration = DateTimeEx.Now - m_created;
                }
            }
            catch (Exception e)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(e);
            }
        }

        public Guid SystemId
        {
            get { return m_systemId; }
            set { m_systemId = value; }
        }

        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        public CallStates State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// Only Transmit, Receive and Hangtime count as active; any other non-Closed state is open
        /// but not active.
        /// </summary>
        public bool IsActive
        {
            get { return m_state == CallStates.Transmit || m_state == CallStates.Receive || m_state == CallStates.Hangtime;  }
        }

        /// <summary>
        /// The same test decides whether Duration is live and which branch Serialize and
        /// Deserialize take.
        /// </summary>
        public bool IsOpen
        {
            get { return m_state != CallStates.Closed; }
        }

        public string StateDescription
        {
            get { return m_stateDescription; }
            set { m_stateDescription = value; }
        }

        public CallResults Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        public CallTypes CallType
        {
            get { return m_callType; }
            set { m_callType = value; }
        }

        public CallModes CallMode
        {
            get { return m_callMode; }
            set { m_callMode = value; }
        }

        public CallPriority Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Has no setter; only Initialize, the loaders and UpdateInternal replace it.
        /// </summary>
        public ContactInfo Initializer
        {
            get { return m_initializer; }
        }

        public string InitializerCaption
        {
            get { return m_initializer?.Caption ?? string.Empty;  }
        }

        public ContactInfo Target
        {
            get { return m_target; }
        }

        public string TargetCaption
        {
            get { return m_target?.Caption ?? string.Empty;  }
        }

        public List<int> TargetUsersID
        {
            get { return m_targetUsersId; }
        }

        public ContactInfo TargetCalled
        {
            // Falls back to Target whenever no separate called contact was set.
            get { return m_targetCalled ?? Target;               }
            set { m_targetCalled = value; }
        }

        public long NotifyMessageId
        {
            get { return m_notifyMessageId;     }
            set { m_notifyMessageId = value;    }
        }

        public TimeSpan RecordOffset
        {
            get { return m_recordOffset;   }
            // Set only by derived types or loaders; the database loader rounds the value to
            // seconds.
            protected set { m_recordOffset = value; }
        }
        public TimeSpan RecordDuration
        {
            get { return m_recordDuration; }
            protected set { m_recordDuration = value; }
        }
        public string AudioRecordId
        {
            get { return m_audioRecordId;   }
            set { m_audioRecordId = value;  }
        }

        public Guid ConferenceId
        {
            get { return m_conferenceId; }
            protected set { m_conferenceId = value; }
        }

        /// <summary>
        /// Returns null for non-conference calls. For a conference it creates the list on first
        /// access, so switching CallType to Conference later makes an empty list appear.
        /// </summary>
        public List<ConferenceMemberInfo> ConferenceMembers
        {
            get
            {
                if (CallType == CallTypes.Conference)
                {
                    if (m_conferenceMembers == null)
                    {
                        m_conferenceMembers = new List<ConferenceMemberInfo>();
                    }
                    return m_conferenceMembers;
                }
                return null;
            }
        }
	
	    public int LoadedFromRadioId 
        {
            get { return m_loadedFromRadioId; }
            set { m_loadedFromRadioId = value;}
        }

        /// <summary>
        /// Stays null until SetComment or a loader supplies comments.
        /// </summary>
        public UserComments Comment { get; set; } = null;

        /** Наличие транскрибации */
        public bool HasTranscription
        {
            get { return m_hasTranscription; }
            set { m_hasTranscription = value; }
        }

        /** Транскрибация */
        public string Transcription
        {
            get { return m_transcription; }
            set { m_transcription = value; }
        }

        /// <summary>
        /// Creates the comment container on first use and appends without checking for duplicates.
        /// </summary>
        public void SetComment(UserComment comment)
        {
            if (Comment == null) Comment = new UserComments();
            Comment.Comments.Add(comment);
        }

        /// <summary>
        /// Builds a multi-line text block for logging, with one line per channel session id and per
        /// action. Every action's Contact must be non-null.
        /// </summary>
        public override string Dump()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("=========================================");
            sb.AppendFormat("ID: {0}", ID.ToString());
            sb.AppendLine();
            sb.AppendFormat("State: {0} {1}", State, StateDescription);
            sb.AppendLine();
            sb.AppendFormat("Result: {0}", Result);
            sb.AppendLine();
            sb.AppendFormat("Call Type: {0}", CallType);
            sb.AppendLine();
            sb.AppendFormat("Call Mode: {0}", CallMode);
            sb.AppendLine();
            sb.AppendFormat("Priority: {0}", Priority);
            sb.AppendLine();
            sb.AppendFormat("Initializer: {0}", Initializer?.ToString() ?? string.Empty);
            sb.AppendLine();
            sb.AppendFormat("Target: {0}", Target?.ToString() ?? string.Empty);
            sb.AppendLine();
            sb.AppendFormat("Channels: {0}", ConverterString.ListToString(Channels, (v) => Environment.NewLine + "\t" + v.SessionId));
            sb.AppendLine();
            sb.AppendFormat("Transmits: {0}", ConverterString.ListToString(Transmits, (v) => Environment.NewLine + "\t" + v.ToString()));
            sb.AppendLine();
            sb.AppendLine("Actions:");
            foreach(var a in Actions)
            {
                // The mm\:ss format shows only the minutes and seconds parts, so 75 seconds prints
                // as 01:15 and 3725 seconds prints as 02:05, because the hour is dropped.
                sb.AppendFormat("{0} ({1}) {2} {3} {4}", a.Offset.ToString("mm\\:ss"), a.Duration.ToString("mm\\:ss"), a.Action, a.Contact.ToString(), a.Comment);
                sb.AppendLine();
            }
            sb.AppendLine("=========================================");

            return sb.ToString();
        }
        #region ISerializable
        protected override void serializeId(BinaryWriter writer)
        {
            // Writes the Guid as its 16-byte array, which deserializeId reads back exactly.
            writer.Write(ID.ToByteArray());
        }

        protected override void deserializeId(BinaryReader reader)
        {
            ID = new Guid(reader.ReadBytes(16));
        }        

        public override void Serialize(BinaryWriter writer)
        {
            // The layout is: base data, DbId, Created, then state, type, priority and mode as
            // bytes, then three contacts, the optional target-user list, a state-dependent block,
            // and finally the comment flag.
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(DbId);
                Created.Serialize(writer);
                writer.Write((byte)m_state);
                writer.Write(m_stateDescription);
                writer.Write((byte)m_callType);
                writer.Write((byte)m_priority);
                writer.Write((byte)m_callMode);
                m_initializer.Serialize(writer);
                m_target.Serialize(writer);
                // Because of the fallback, the reader always receives three contacts; after
                // loading, m_targetCalled is always a concrete object.
                TargetCalled.Serialize(writer);
                writer.Write(m_targetUsersId != null);
                if (m_targetUsersId != null)
                {
                    // The count is written as UInt16, and the reader uses the same width.
                    writer.Write((UInt16)m_targetUsersId.Count);
                    foreach (int id in m_targetUsersId)
                    {
                        writer.Write(id);
                    }
                }

                // Open calls carry live routing data, not closing results.
                if (m_state != CallStates.Closed)
                {
                    writer.Write((UInt16)Channels.Count);
                    foreach (CallChannelId channel in Channels)
                    {
                        channel.Serialize(writer);
                    }
                    writer.Write((UInt16)Transmits.Count);
                    foreach (CallTransmitInfo transmit in Transmits)
                    {
                        transmit.Serialize(writer);
                    }
                    // A conference writes its members; any other type writes the conference id
                    // instead, never both.
                    if (m_callType == CallTypes.Conference)
                    {
                        writer.Write((UInt16)ConferenceMembers.Count);

                        foreach (var member in ConferenceMembers)
                        {
                            member.Serialize(writer);
                        }
                    }
                    else
                    {
                        writer.Write(m_conferenceId.ToByteArray());
                    }
                }
                else
                {
                    // Times are written as whole milliseconds in an Int32. For example, 90.5
                    // seconds is written as 90500, and the reader turns it back into a TimeSpan.
                    writer.Write((int)m_duration.TotalMilliseconds);
                    writer.Write((byte)m_result);
                    writer.Write(m_notifyMessageId);
                    writer.Write((int)m_recordOffset.TotalMilliseconds);
                    writer.Write((int)m_recordDuration.TotalMilliseconds);
                    writer.Write(m_audioRecordId);
                    writer.Write(m_loadedFromRadioId);
                }
                // A presence flag followed by the comment data lets the reader restore a null
                // Comment.
                writer.Write(this.Comment != null);
                Comment?.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the full state by default; derived types can override it with a different form.
        /// </summary>
        public virtual void SerializeLastState(BinaryWriter writer)
        {
            Serialize(writer);
        }

        /// <summary>
        /// Mirrors Serialize field for field. Fields that belong to the branch not taken are reset,
        /// so a reused object keeps no stale values.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            DbId = reader.ReadInt64();
            Created = DateTimeEx.Deserialize(reader, false);
            m_state = (CallStates)reader.ReadByte();
            m_stateDescription = reader.ReadString();
            // Preset to Success; only the closed branch reads a real result from the stream.
            m_result = CallResults.Success;
            m_callType = (CallTypes)reader.ReadByte();
            m_priority = (CallPriority)reader.ReadByte();
            m_callMode = (CallModes)reader.ReadByte();
            m_initializer = new ContactInfo(reader);
            m_target = new ContactInfo(reader);
            m_targetCalled = new ContactInfo(reader);
            if (reader.ReadBoolean())
            {
                UInt16 count = reader.ReadUInt16();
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
            // Cleared before branching, so a closed call ends up with empty channel and transmit
            // lists.
            Channels.Clear();
            Transmits.Clear();
            if (m_state != CallStates.Closed)
            {
                UInt16 count = reader.ReadUInt16();
                {
                    for (int i = 0; i < count; i++)
                    {
                        Channels.Add(new CallChannelId(reader));
                    }
                }
                count = reader.ReadUInt16();
                {
                    for (int i = 0; i < count; i++)
                    {
                        var call = new CallTransmitInfo(reader);
                        Transmits.Add(call);
                    }
                }
                if (m_callType == CallTypes.Conference)
                {
                    // Reuses an existing member list when there is one, emptying it first.
                    UInt16 i = reader.ReadUInt16();
                    if (m_conferenceMembers == null)
                        m_conferenceMembers = new List<ConferenceMemberInfo>(i);
                    else
                        m_conferenceMembers.Clear();

                    for (int j = 0; j < i; j++)
                    {
                        m_conferenceMembers.Add(new ConferenceMemberInfo(reader));
                    }
                    // Conferences carry no conference id in the stream, so it is reset to empty.
                    m_conferenceId = Guid.Empty;
                }
                else
                {
                    m_conferenceMembers = null;
                    m_conferenceId = new Guid(reader.ReadBytes(16));
                }
                // Closing fields are not sent for open calls and are reset; Duration is computed
                // live for them anyway.
                m_duration = TimeSpan.Zero;
                m_result = CallResults.Success;
                m_notifyMessageId = 0;
                m_recordOffset = TimeSpan.Zero;
                m_recordDuration = TimeSpan.Zero;
                m_audioRecordId = string.Empty;
                m_loadedFromRadioId = 0;
            }
            else
            {
                // A closed call has no member list or conference id in the stream.
                m_conferenceMembers = null;
                m_conferenceId = Guid.Empty;
                m_duration = TimeSpan.FromMilliseconds(reader.ReadInt32());
                m_result = (CallResults)reader.ReadByte();
                m_notifyMessageId = reader.ReadInt64();
                m_recordOffset = TimeSpan.FromMilliseconds(reader.ReadInt32());
                m_recordDuration = TimeSpan.FromMilliseconds(reader.ReadInt32());
                m_audioRecordId = reader.ReadString();
                m_loadedFromRadioId = reader.ReadInt32();
            }
            // Replaces or clears any earlier comments according to the flag.
            Comment = reader.ReadBoolean() ? new UserComments(reader) : null;
        }

        /// <summary>
        /// Loads a finished call from a database row. State is always set to Closed with an empty
        /// description, and the "state" column becomes Result. Time columns hold milliseconds and
        /// are rounded with RoundToSeconds. Channels, Transmits and Actions are left untouched.
        /// </summary>
        public void Deserialize(IDataRecord record)
        {
            DbId = Convert.ToInt64(record["id"]);
            
            this.ID = (Guid)record["call_id"];
            // The date column may come back as a DateTimeOffset; any other value is cast directly
            // to DateTimeEx.
            if (record["date"] is DateTimeOffset time)
            {
                Created = new DateTimeEx(time);
            }
            else
            {
                Created = (DateTimeEx)record["date"];
            }
            this.m_duration = TimeSpan.FromMilliseconds(Convert.ToInt32(record["duration"])).RoundToSeconds();
            this.m_state = CallStates.Closed;
            this.m_stateDescription = string.Empty;

            this.m_systemId = (Guid)record["system_id"];
            this.m_systemName = record["system_name"].ToString();

            this.m_result = (CallResults)Convert.ToInt32(record["state"]);
            this.m_callType = (CallTypes)Convert.ToInt32(record["type"]);
            this.m_priority = (CallPriority)Convert.ToInt32(record["priority"]);
            this.m_callMode = (CallModes)Convert.ToInt32(record["mode"]);
            this.m_initializer = ContactInfo.Parse(record["init_contact"].ToString());
            this.m_target = ContactInfo.Parse(record["target_contact"].ToString());
            this.m_targetCalled = ContactInfo.Parse(record["target_called_contact"].ToString());
            this.m_notifyMessageId = Convert.ToInt64(record["notify_message_id"]);
            this.m_recordOffset = TimeSpan.FromMilliseconds(Convert.ToInt32(record["record_offset"])).RoundToSeconds();
            this.m_recordDuration = TimeSpan.FromMilliseconds(Convert.ToInt32(record["record_duration"])).RoundToSeconds();
            this.m_audioRecordId = record["audio_record_id"].ToString();
            this.m_loadedFromRadioId = Convert.ToInt32(record["loaded_from"]);

            // Comments are loaded only when the column text is non-blank after trimming; otherwise
            // Comment keeps its earlier value.
            if (record["comment"].ToString().Trim() != string.Empty)
            {
                Comment = new UserComments();
                Comment.LoadXml(record["comment"].ToString().Trim());
            }
            // Applied only when the column holds a Guid; a value such as DBNull leaves the current
            // id unchanged.
            if (record["conference_id"] is Guid id)
            {
                m_conferenceId = id;
            }

            // Among the loaders here, only this database path reads the transcription fields; the
            // binary stream carries neither.
            this.m_hasTranscription = Convert.ToBoolean(record["has_transcription"]);
            this.m_transcription = record["transcription"]?.ToString() ?? string.Empty;

        }

        #endregion ISerializable
    }

    /**
	 * Коллекция информации по вызовам.
	 */
    public class CallInfoCollection : ObjectCollectionBase<Guid, CallInfo>
    {
    }
    /// <summary>
    /// Describes one transmission within a call: the channel identity as system, service and
    /// session ids, the audio and video SSRCs, optional media details, the transmitting contact,
    /// and session ports.
    /// </summary>
    public class CallTransmitInfo : ICallChannelId, ISerializableObject, IEquatable<CallTransmitInfo>
    {
        /// <summary>
        /// Takes the three ids from the given channel and then delegates to the full constructor.
        /// </summary>
        public CallTransmitInfo(ICallChannelId channelId, uint audioSsrc, uint videoSsrc, CallMediaInfo media, ContactInfo contact) 
            : this(channelId.SystemId, channelId.ServiceId, channelId.SessionId, audioSsrc, videoSsrc, media, contact)
        {
        }

        public CallTransmitInfo(Guid systemId, Guid serviceId, Guid sessionId, uint audioSsrc, uint videoSsrc, CallMediaInfo media, ContactInfo contact)
        {
            SystemId = systemId;
            ServiceId = serviceId;
            SessionId = sessionId;
            AudioSsrc = audioSsrc;
            VideoSsrc = videoSsrc;
            Media = media;
            Transmit = contact;
        }

        public CallTransmitInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// No constructor sets this; it is the first value written to the stream.
        /// </summary>
        public UInt16 TransmitNo { get; set; }

        public Guid SystemId { get; private set; }

        public Guid ServiceId { get; private set; }

        public Guid SessionId { get; private set; }

        public uint AudioSsrc { get; private set; }

        public uint VideoSsrc { get; private set; }

        public CallMediaInfo Media { get; private set; }

        public ContactInfo Transmit { get; private set; }

        /// <summary>
        /// Both ports are written as UInt16, so values must be within 0 to 65535 to round-trip.
        /// </summary>
        public int SessionAudioPort { get; set; }
        public int SessionVideoPort { get; set; }

        public override string ToString()
        {
            // For example, an audio SSRC of 1234 gives "1234:<session guid>:<contact text>".
            return $"{AudioSsrc}:{SessionId}:{Transmit}";
        }

        /// <summary>
        /// Equal when both SSRCs, the media (both null or equal), the channel ids and the
        /// transmitting contact match; this side's Transmit must be non-null.
        /// </summary>
        public bool Equals(CallTransmitInfo other)
        {
            return other != null &&
                AudioSsrc == other.AudioSsrc &&
                VideoSsrc == other.VideoSsrc &&
                (Media != null) == (other.Media != null) &&
                (Media == null || Media.Equals(other.Media)) &&
                EqualsById(other) &&
                Transmit.Equals(other.Transmit);
        }

        /// <summary>
        /// Compares only the system, service and session triple and ignores SSRCs, media and
        /// contact.
        /// </summary>
        public bool EqualsById(ICallChannelId other)
        {
            return other != null &&
                SystemId == other.SystemId &&
                ServiceId == other.ServiceId &&
                SessionId == other.SessionId;
        }

        /// <summary>
        /// Returns the contact id only for radio contacts; any other type, or a null Transmit,
        /// gives 0.
        /// </summary>
        public int TransmitRadioID => Transmit?.ContactType == ContactTypes.Radio ? Transmit.ContactId : 0;

        public int TransmitClientID => Transmit?.ClientId ?? 0;

        public string TransmitCaption => Transmit?.Caption ?? string.Empty;


        /// <summary>
        /// Media is preceded by a presence flag, so null media is restored as null; Transmit must
        /// be non-null.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(TransmitNo);
            writer.Write(SystemId.ToByteArray());
            writer.Write(ServiceId.ToByteArray());
            writer.Write(SessionId.ToByteArray());            
            writer.Write(AudioSsrc);
            writer.Write(VideoSsrc);
            Transmit.Serialize(writer);
            writer.Write(Media != null);
            Media?.Serialize(writer);
            writer.Write((UInt16)SessionAudioPort);
            writer.Write((UInt16)SessionVideoPort);
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize writes them.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            TransmitNo      = reader.ReadUInt16();
            SystemId        = new Guid(reader.ReadBytes(16));
            ServiceId       = new Guid(reader.ReadBytes(16));
            SessionId       = new Guid(reader.ReadBytes(16));
            AudioSsrc       = reader.ReadUInt32();
            VideoSsrc       = reader.ReadUInt32();
            Transmit        = new ContactInfo(reader);
            if (reader.ReadBoolean())
            {
                Media           = new CallMediaInfo(reader);
            }
            else
            {
                Media = null;
            }
            SessionAudioPort = reader.ReadUInt16();
            SessionVideoPort = reader.ReadUInt16();
        }
    }
    /// <summary>
    /// Pairs an InitTransmitInfo with flags and an SSRC and writes them in that order, with the
    /// flags as UInt16.
    /// </summary>
    public class InitTransmitExtendedInfo
    {
        public InitTransmitExtendedInfo(InitTransmitInfo init, InitTransmitFlags flags, uint ssrc)
        {
            Init = init;
            Flags = flags;
            SSRC = ssrc;
        }

        public InitTransmitExtendedInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public InitTransmitInfo Init { get; set; }

        public InitTransmitFlags Flags { get; set; }

        public uint SSRC { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            Init.Serialize(writer);
            writer.Write((UInt16)Flags);
            writer.Write(SSRC);
        }

        public void Deserialize(BinaryReader reader)
        {
            Init = new InitTransmitInfo(reader);
            Flags = (InitTransmitFlags)reader.ReadUInt16();
            SSRC = reader.ReadUInt32();
        }

        /// <summary>
        /// Wraps each entry with the same flags and SSRC, keeping the list order; an empty list
        /// gives an empty array.
        /// </summary>
        public static InitTransmitExtendedInfo[] ConvertToArray(List<InitTransmitInfo> transmits, InitTransmitFlags initFlags, uint ssrc)
        {
            var list = new List<InitTransmitExtendedInfo>();

            foreach (var t in transmits)
            {
                list.Add(new InitTransmitExtendedInfo(t, initFlags, ssrc));
            }

            return list.ToArray();
        }


    } 
    /// <summary>
    /// Holds the audio and video codec ids and format strings; values can only be set through the
    /// constructors or Deserialize.
    /// </summary>
    public class CallMediaInfo : ISerializableObject, IEquatable<CallMediaInfo>
    {
        /// <summary>
        /// A shared instance with zero codec ids and empty format strings.
        /// </summary>
        public static CallMediaInfo Empty { get; } = new CallMediaInfo();

        private CallMediaInfo()
        {
        }

        public CallMediaInfo(byte audioCodecId, string audioFormat, byte videoCodecId, string videoFormat)
        {
            AudioCodecId = audioCodecId;
            AudioFormat = audioFormat;
            VideoCodecId = videoCodecId;
            VideoFormat = videoFormat;
        }

        public CallMediaInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public byte VideoCodecId { get; private set; }

        public string VideoFormat { get; private set; } = string.Empty;

        public byte AudioCodecId { get; private set; }

        public string AudioFormat { get; private set; } = string.Empty;

        /// <summary>
        /// Compares all four fields; other must be non-null.
        /// </summary>
        public bool Equals(CallMediaInfo other)
        {
            return VideoCodecId == other.VideoCodecId &&
                VideoFormat == other.VideoFormat &&
                AudioCodecId == other.AudioCodecId &&
                AudioFormat == other.AudioFormat ;
        }

        /// <summary>
        /// Writes video before audio, unlike the constructor's parameter order; Deserialize reads
        /// in this same order.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(VideoCodecId);
            writer.Write(VideoFormat);
            writer.Write(AudioCodecId);
            writer.Write(AudioFormat);
        }

        public void Deserialize(BinaryReader reader)
        {
            VideoCodecId    = reader.ReadByte();
            VideoFormat     = reader.ReadString();
            AudioCodecId    = reader.ReadByte();
            AudioFormat     = reader.ReadString();
        }
    }

    /// <summary>
    /// Collection of CallChannelInfo keyed by Guid, with only a parameterless constructor.
    /// </summary>
    public class CallChannelInfoCollection : ObjectCollectionBase<Guid, CallChannelInfo>
    {
        public CallChannelInfoCollection() : base()
        {

        }
    }		
}
