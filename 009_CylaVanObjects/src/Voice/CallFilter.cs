/*
 * Holds the criteria for selecting calls, with a versioned binary form, and tests a CallInfo
 * against them in IsMuch. An empty list or a zero TimeSpan means that criterion is not applied.
 * Update replaces every criterion with a copy of another filter, and Clear resets everything to
 * that "no restriction" state. Duration and record limits are rounded to seconds when set through
 * their properties. Checks on result, members, durations and recording apply only to closed calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using BelneLin.Objects;
using BelneLin.Helpers;

namespace CylaVan.Objects.Voice
{
    public class CallFilter
    {
        /// <summary>
        /// Written as the first Int16 of each record; Deserialize reads it and discards it.
        /// </summary>
        private const short C_VERSION = 1;
        private List<CallTypes> m_types = new List<CallTypes>();
        private List<CallModes> m_modes = new List<CallModes>();
        private List<CallPriority> m_priorities = new List<CallPriority>();
        private List<CallResults> m_states = new List<CallResults>();
        private List<Guid> m_systems = new List<Guid>();
        private List<ContactInfo> m_initializers = new List<ContactInfo>();
        private List<string> m_initializerPhones = new List<string>();
        private List<ContactInfo> m_targets = new List<ContactInfo>();
        private List<string> m_targetPhones = new List<string>();
        private List<ContactInfo> m_members = new List<ContactInfo>();
        /// <summary>
        /// TimeSpan.Zero is the "unbounded" marker for this and each limit below, so a limit of
        /// exactly zero cannot be expressed.
        /// </summary>
        private TimeSpan m_durationMin = TimeSpan.Zero; 
        private TimeSpan m_durationMax = TimeSpan.Zero;

        private TimeSpan m_recordOffsetMin = TimeSpan.Zero;
        private TimeSpan m_recordOffsetMax = TimeSpan.Zero;
        private TimeSpan m_recordDurationMin = TimeSpan.Zero; 
        private TimeSpan m_recordDurationMax = TimeSpan.Zero;

        /// <summary>
        /// Empties the lists in place rather than replacing them, so list references handed out by
        /// the properties stay valid.
        /// </summary>
        public void Clear()
        {
            Types.Clear();
            Modes.Clear();
            Priorities.Clear();
            States.Clear();
            Systems.Clear();
            Initializers.Clear();
            InitializerPhones.Clear();
            Targets.Clear();
            TargetPhones.Clear();
            Members.Clear();
            DurationMin = TimeSpan.Zero;
            DurationMax = TimeSpan.Zero;
            RecordOffsetMin = TimeSpan.Zero;
            RecordOffsetMax = TimeSpan.Zero;
            RecordDurationMin = TimeSpan.Zero;
            RecordDurationMax = TimeSpan.Zero;
        }

        /// <summary>
        /// Clears first so that entries are replaced, not appended to. Limits pass through the
        /// setters and are rounded to seconds again.
        /// </summary>
        public void Update(CallFilter source)
        {
            Clear();

            Types.AddRange(source.Types);
            Modes.AddRange(source.Modes);
            Priorities.AddRange(source.Priorities);
            States.AddRange(source.States);
            Systems.AddRange(source.Systems);
            // Contacts are copied with the ContactInfo copy constructor, so this filter does not
            // hold the source's contact objects; the enum, Guid and string lists copy values.
            Initializers.AddRange(source.Initializers.Select(c => new ContactInfo(c)));
            InitializerPhones.AddRange(source.InitializerPhones);
            Targets.AddRange(source.Targets.Select(c => new ContactInfo(c)));
            TargetPhones.AddRange(source.TargetPhones);
            Members.AddRange(source.Members.Select(c => new ContactInfo(c)));

            DurationMin = source.DurationMin;
            DurationMax = source.DurationMax;

            RecordOffsetMin = source.RecordOffsetMin;
            RecordOffsetMax = source.RecordOffsetMax;
            RecordDurationMin = source.RecordDurationMin;
            RecordDurationMax = source.RecordDurationMax;
        }

        public List<CallTypes> Types { get { return m_types; } }
        public List<CallModes> Modes { get { return m_modes; } }
        public List<CallPriority> Priorities { get { return m_priorities; } }
        public List<CallResults> States { get { return m_states; } }
        public List<Guid> Systems { get { return m_systems; } }

        public List<ContactInfo> Initializers { get { return m_initializers; } }
        public List<string> InitializerPhones { get { return m_initializerPhones; } }
        public List<ContactInfo> Targets { get { return m_targets; } }
        public List<string> TargetPhones { get { return m_targetPhones; } }
        public List<ContactInfo> Members { get { return m_members; } }
        /// <summary>
        /// The setter rounds with RoundToSeconds, and IsMuch rounds the call's value the same way
        /// before comparing.
        /// </summary>
        public TimeSpan DurationMin { get { return m_durationMin; } set { m_durationMin = value.RoundToSeconds(); } }
        public TimeSpan DurationMax { get { return m_durationMax; } set { m_durationMax = value.RoundToSeconds(); } }

        public TimeSpan RecordOffsetMin { get { return m_recordOffsetMin; } set { m_recordOffsetMin = value.RoundToSeconds(); } }
        public TimeSpan RecordOffsetMax { get { return m_recordOffsetMax; } set { m_recordOffsetMax = value.RoundToSeconds(); } }
        public TimeSpan RecordDurationMin { get { return m_recordDurationMin; } set { m_recordDurationMin = value.RoundToSeconds(); } }
        public TimeSpan RecordDurationMax { get { return m_recordDurationMax; } set { m_recordDurationMax = value.RoundToSeconds(); } }

        /// <summary>
        /// Layout: Int16 version, six Int32 millisecond limits, four byte-counted enum lists stored
        /// as one byte each, then systems, initializers, initializer phones, targets, target phones
        /// and members. Each list is preceded by its count, and Deserialize must use the same order
        /// and widths.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // Each limit is stored as whole milliseconds in an Int32.
            writer.Write((Int32)m_durationMin.TotalMilliseconds);
            writer.Write((Int32)m_durationMax.TotalMilliseconds);
            writer.Write((Int32)m_recordOffsetMin.TotalMilliseconds);
            writer.Write((Int32)m_recordOffsetMax.TotalMilliseconds);
            writer.Write((Int32)m_recordDurationMin.TotalMilliseconds);
            writer.Write((Int32)m_recordDurationMax.TotalMilliseconds);

            // Each of the four enum lists has a one-byte count, and each value is cast to one
            // byte.
            writer.Write((byte)m_types.Count);
            foreach (CallTypes type in m_types)
                writer.Write((byte)type);

            writer.Write((byte)m_modes.Count);
            foreach (CallModes mode in m_modes)
                writer.Write((byte)mode);

            writer.Write((byte)m_priorities.Count);
            foreach (CallPriority priority in m_priorities)
                writer.Write((byte)priority);

            writer.Write((byte)m_states.Count);
            foreach (CallResults state in m_states)
                writer.Write((byte)state);

            // Guid and phone lists use a UInt16 count, and contact lists use an Int32 count.
            writer.Write((UInt16)m_systems.Count);
            foreach (Guid id in m_systems)
                writer.Write(id.ToByteArray());

            writer.Write(m_initializers.Count);
            foreach (ContactInfo contact in m_initializers)
                contact.Serialize(writer);

            writer.Write((UInt16)m_initializerPhones.Count);
            foreach (string phone in m_initializerPhones)
                writer.Write(phone);

            writer.Write(m_targets.Count);
            foreach (ContactInfo contact in m_targets)
                contact.Serialize(writer);

            writer.Write((UInt16)m_targetPhones.Count);
            foreach (string phone in m_targetPhones)
                writer.Write(phone);

            writer.Write(m_members.Count);
            foreach (ContactInfo contact in m_members)
                contact.Serialize(writer);
        }

        /// <summary>
        /// Reads the layout written by Serialize, field for field.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            reader.ReadInt16();

            // Clears only after the version is consumed, so every list is refilled from empty and
            // earlier contents do not remain.
            Clear();

            // Fields are set directly, not through the rounding setters, so stored millisecond
            // values are kept as read.
            m_durationMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
            m_durationMax = TimeSpan.FromMilliseconds(reader.ReadInt32());
            m_recordOffsetMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
            m_recordOffsetMax = TimeSpan.FromMilliseconds(reader.ReadInt32());
            m_recordDurationMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
            m_recordDurationMax = TimeSpan.FromMilliseconds(reader.ReadInt32());

            int cnt = reader.ReadByte();
            for (int i = 0; i < cnt; i++)
                m_types.Add((CallTypes)reader.ReadByte());

            cnt = reader.ReadByte();
            for (int i = 0; i < cnt; i++)
                m_modes.Add((CallModes)reader.ReadByte());

            cnt = reader.ReadByte();
            for (int i = 0; i < cnt; i++)
                m_priorities.Add((CallPriority)reader.ReadByte());

            cnt = reader.ReadByte();
            for (int i = 0; i < cnt; i++)
                m_states.Add((CallResults)reader.ReadByte());

            cnt = reader.ReadUInt16();
            for (int i = 0; i < cnt; i++)
                m_systems.Add(new Guid(reader.ReadBytes(16)));

            cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                m_initializers.Add(new ContactInfo(reader));

            cnt = reader.ReadUInt16();
            for (int i = 0; i < cnt; i++)
                m_initializerPhones.Add(reader.ReadString());

            cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                m_targets.Add(new ContactInfo(reader));

            cnt = reader.ReadUInt16();
            for (int i = 0; i < cnt; i++)
                m_targetPhones.Add(reader.ReadString());

            cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                m_members.Add(new ContactInfo(reader));
        }

        /// <summary>
        /// Returns false at the first criterion the call fails and true if none fails.
        /// </summary>
        public bool IsMuch(CallInfo call)
        {
            // Each list check is skipped when its list is empty. For example, Types = [Conference]
            // with empty Modes rejects every non-conference call and accepts any mode.
            if (Types.Count > 0 && !Types.Contains(call.CallType)) return false;
            if (Modes.Count > 0 && !Modes.Contains(call.CallMode)) return false;
            if (Priorities.Count > 0 && !Priorities.Contains(call.Priority)) return false;
            // A system matches if it is the call's own SystemId or the SystemId of any of its
            // actions.
            if (Systems.Count > 0 && !Systems.Exists(s => call.SystemId.Equals(s) || call.Actions.Exists(a=> a.SystemId.Equals(s)))) return false;

            if (Initializers.Count > 0)
            {
                // A phone initializer is matched by pattern, not by identity. Initializers must
                // contain at least one phone-type contact, and then the initializer's ContactIdStr
                // must pass the patterns built from InitializerPhones.
                if (call.Initializer.ContactType == ContactTypes.Phone)
                {
                    if (!Initializers.Exists(c => c.ContactType == ContactTypes.Phone))
                        return false;

                    if (!PatternHelper.TestPatterns(PatternHelper.GetAllPatterns(InitializerPhones.ToArray()), call.Initializer.ContactIdStr, true))
                        return false;
                }
                else
                {
                    // Any other contact type must equal one of the Initializers by EqualsById.
                    if (!Initializers.Exists(c => c.EqualsById(call.Initializer)))
                        return false;
                }
            }

            if (Targets.Count > 0)
            {                
                // A conference call skips the target contact checks. It passes only if Types lists
                // Conference, so when Types is empty and Targets is not, conference calls are
                // rejected.
                if (call.CallType == CallTypes.Conference)
                {
                    if (!Types.Contains(call.CallType))
                        return false;
                }
                else 
                if (call.Target.ContactType == ContactTypes.Phone)
                {
                    if (!Targets.Exists(c => c.ContactType == ContactTypes.Phone))
                        return false;

                    if (!PatternHelper.TestPatterns(PatternHelper.GetAllPatterns(TargetPhones.ToArray()), call.Target.ContactIdStr, true))
                        return false;
                }
                else
                {
                    if (!Targets.Exists(c => c.EqualsById(call.Target)))
                        return false;
                }
            }

            // Result, member, duration and recording criteria are tested only for closed calls, so
            // open calls pass them all.
            if (call.State == CallStates.Closed)
            {
                if (States.Count > 0 && !States.Contains(call.Result)) return false;
                // A member matches only through a Transmit action whose contact equals that member
                // by EqualsById.
                if (Members.Count > 0 && !Members.Exists(m=> call.Actions.Exists(a=> a.Action == CallActions.Transmit && a.Contact.EqualsById(m)))) return false;
                // Both sides are in whole seconds. For example, DurationMin = 30 s with
                // DurationMax = 0 accepts any closed call whose rounded duration is 30 s or more,
                // with no upper bound.
                if (!DurationMin.Equals(TimeSpan.Zero) && call.Duration.RoundToSeconds() < DurationMin) return false;
                if (!DurationMax.Equals(TimeSpan.Zero) && call.Duration.RoundToSeconds() > DurationMax) return false;

                if (!RecordDurationMin.Equals(TimeSpan.Zero) && call.RecordDuration.RoundToSeconds() < RecordDurationMin) return false;
                if (!RecordDurationMax.Equals(TimeSpan.Zero) && call.RecordDuration.RoundToSeconds() > RecordDurationMax) return false;

                if (!RecordOffsetMin.Equals(TimeSpan.Zero) && call.RecordOffset.RoundToSeconds() < RecordOffsetMin) return false;
                if (!RecordOffsetMax.Equals(TimeSpan.Zero) && call.RecordOffset.RoundToSeconds() > RecordOffsetMax) return false;
            }

            return true;
        }
    }
}
