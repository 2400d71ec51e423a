/*
 * Holds the settings of one location-reporting profile: channel, reported fields, beacon counting,
 * the on/off state and interval of each report trigger, priorities, a database flag and
 * position-correction parameters. Setters store raw values, but several getters clamp intervals or
 * gate a trigger's flag by m_profileType, so what callers read can differ from what is stored and
 * saved. The same raw state moves through four forms: a binary stream, an XML element, database
 * command parameters and a database row. The last two go through the XML form. The binary writer
 * and reader must keep the same field order, and the reader needs the profile type before it
 * reaches the polling section. Equality and UpdateProperties work on raw fields, and neither
 * touches ID, IsDefault or the profile type.
 */
using System;
using System.Xml;
using System.Globalization;
using System.IO;

using BelneLin.Database;
using BelneLin.Common;
using BelneLin.Status.GPS;
using GALVETIX.Lock;
using CylaVan.Objects.Profiles;

namespace CylaVan.Objects.Location
{
    /// <summary>
    /// Profiles can be compared setting by setting through Equals, which ignores some differences
    /// that have no effect (see Equals and the per-trigger helpers).
    /// </summary>
    public class GPSProfile : BaseDefaultProfile, IEquatable<GPSProfile>
    {
        /// <summary>
        /// Set only by the typed constructor and the two Deserialize methods; there is no setter,
        /// and UpdateProperties leaves it unchanged. It decides which triggers the getters report
        /// as available and whether polling data appears in the binary and XML forms.
        /// </summary>
        private GPSProfileType m_profileType;

        private bool m_manualMode;
        /// <summary>
        /// Saved as Int32 in the binary form and as the RestartInterval attribute in XML; nothing
        /// in this class clamps it.
        /// </summary>
        private int m_resetOnNostartTimeout = 600;
        private GPSChannel m_gpsChannel;
        private bool m_connectPlusFastGps;
        /// <summary>
        /// Bit flags of the fields to report, saved as a UInt16 in both forms. When an Extended
        /// profile is read from XML with Version 0, ActiveSources is added to them.
        /// </summary>
        private GPSFields m_fields = GPSFields.Timestamp | GPSFields.Datestamp | GPSFields.Latitude | GPSFields.Longitude | GPSFields.Speed;

        private byte m_beaconCount = 1;
        /// <summary>
        /// The raw value may be below one second, but the CountingTimeout getter raises it to one
        /// second. It is saved as whole seconds, so 2.7 s is stored as 2.
        /// </summary>
        private TimeSpan m_countingTimeout = TimeSpan.FromSeconds(1.0);

        private bool m_periodicTriggerUsed = true;
        /// <summary>
        /// These are defaults for a new profile; both Deserialize methods also reset the interval
        /// to 30 s whenever the periodic trigger is off.
        /// </summary>
        private TimeSpan m_periodicTriggerInterval = TimeSpan.FromSeconds(30.0);

        private bool m_emergencyTriggerUsed;
        /// <summary>
        /// Matters only while the emergency trigger is used; loading resets it to true when the
        /// trigger is off.
        /// </summary>
        private bool m_emergencyTriggerAlarm = true;

        private bool m_distanceTriggerUsed;
        private int m_distanceTriggerDelta = 1000;
        /// <summary>
        /// Both Deserialize methods restore 1000 and 10 s when the distance trigger is off.
        /// </summary>
        private TimeSpan m_distanceTriggerInterval = TimeSpan.FromSeconds(10.0);

        private bool m_telemetryTriggerUsed;

        private bool m_pttTriggerUsed;

        private bool m_pttEmergencyTriggerUsed;

        private bool m_pollingTriggerUsed;
        private TimeSpan m_pollingTriggerInterval = TimeSpan.FromSeconds(30.0);
        /// <summary>
        /// The binary reader keeps the stored value whatever the polling flag is, while the XML
        /// reader sets this to false when polling is off.
        /// </summary>
        private bool m_pollingExclusiveMode = true;

        private GPSProtocols m_gpsProtocol;

        private bool m_saveToDatabase = true;

        private GpsPriority m_gpsPriority;

        private GpsChannelPriority m_gpsChannelPriority;

        private bool m_useGpsAutoCorrect = true;
        /// <summary>
        /// Never reassigned in this class: UpdateProperties and the Deserialize methods change this
        /// same instance, so a reference taken from GpsCorrectParams keeps seeing the current
        /// values.
        /// </summary>
        private Reports.Filters.GPSCorrectParams m_gpsCorrectParams = new Reports.Filters.GPSCorrectParams();

        /// <summary>
        /// Written as the Version attribute of the XML form. Deserialize(XmlElement) applies its
        /// Extended-profile field upgrade only when it reads Version 0.
        /// </summary>
        private const int C_VERSION = 1;

        /// <summary>
        /// Leaves every field at its initializer, and the profile type at the enum's default value.
        /// </summary>
        public GPSProfile()
        {
        }

        /// <summary>
        /// Starts a new profile of the given type with ID 0; every other setting keeps its field
        /// initializer.
        /// </summary>
        public GPSProfile(GPSProfileType profileType)
        {
            ID = 0;
            m_profileType = profileType;
        }

        /// <summary>
        /// Reads the whole state, base class part first, in the layout Serialize(BinaryWriter)
        /// writes. The stream must be positioned at the start of that layout.
        /// </summary>
        public GPSProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.GPSProfile; }
        }

        public GPSProfileType ProfileType
        {
            get { return m_profileType; }
        }

        public bool ManualMode
        {
            get { return m_manualMode; }
            set { m_manualMode = value; }
        }

        public int ResetOnNostartTimeout
        {
            get { return m_resetOnNostartTimeout; }
            set { m_resetOnNostartTimeout = value; }
        }

        public GPSChannel GpsChannel
        {
            get { return m_gpsChannel; }
            set { m_gpsChannel = value; }
        }

        public bool ConnectPlusFastGps
        {
            get { return m_connectPlusFastGps; }
            set { m_connectPlusFastGps = value; }
        }

        public GPSFields Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        public byte BeaconCount
        {
            get { return m_beaconCount; }
            set { m_beaconCount = value; }
        }

        public TimeSpan CountingTimeout
        {
            // Reads never go below one second, but the field itself is not changed: a stored 0.5 s
            // reads as 1 s, and a stored 3 s reads as 3 s.
            get { return m_countingTimeout.TotalSeconds < 1.0 ? TimeSpan.FromSeconds(1.0) : m_countingTimeout; }
            set { m_countingTimeout = value; }
        }

        #region PeriodicTrigger

        public bool PeriodicTriggerAvailable
        {
            // Only MotorolaSolutions and Friendly profiles offer this trigger.
            get { return ProfileType == GPSProfileType.MotorolaSolutions || ProfileType == GPSProfileType.Friendly; }
        }

        public bool PeriodicTriggerUsed
        {
            get
            {
                // The stored flag counts only for MotorolaSolutions, Friendly and Extended
                // profiles. For any other type this returns false, yet the raw flag is still
                // saved, copied and compared as set.
                return m_periodicTriggerUsed
                    && (PeriodicTriggerAvailable
                    || m_profileType == GPSProfileType.Extended
                    || m_profileType == GPSProfileType.Friendly);
            }
            set { m_periodicTriggerUsed = value; }
        }

        public TimeSpan PeriodicTriggerInterval
        {
            get
            {
                // Reads are clamped to 7.5 s .. 24 h without changing the field: 5 s reads as 7.5
                // s, and 100000 s reads as 86400 s.
                if (m_periodicTriggerInterval.TotalSeconds < 7.5)
                    return TimeSpan.FromSeconds(7.5);

                if (m_periodicTriggerInterval.TotalSeconds > 24 * 3600.0)
                    return TimeSpan.FromSeconds(24 * 3600.0);

                return m_periodicTriggerInterval;
            }
            set { m_periodicTriggerInterval = value; }
        }

        public bool WaveTriggerUsed
        {
            // True when the periodic or distance trigger is in effect. It uses the gated getters,
            // not the raw flags.
            get { return PeriodicTriggerUsed || DistanceTriggerUsed; }
        }

        #endregion PeriodicTrigger

        #region EmergencyTrigger

        public bool EmergencyTriggerAvailable
        {
            // The emergency, distance, telemetry, PTT, PTT emergency and polling triggers are each
            // offered only by Mototrbo profiles.
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool EmergencyTriggerUsed
        {
            // Same pattern as the other triggers: the raw flag is kept as set, but it reads true
            // only while the profile type offers the trigger.
            get { return m_emergencyTriggerUsed && EmergencyTriggerAvailable; }
            set { m_emergencyTriggerUsed = value; }
        }

        public bool EmergencyTriggerAlarm
        {
            // Not gated by profile type. It is saved only while m_emergencyTriggerUsed is set.
            get { return m_emergencyTriggerAlarm; }
            set { m_emergencyTriggerAlarm = value; }
        }

        #endregion EmergencyTrigger

        #region DistanceTrigger

        public bool DistanceTriggerAvailable
        {
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool DistanceTriggerUsed
        {
            // The flag also counts for Friendly profiles, even though DistanceTriggerAvailable is
            // false for them.
            get { return m_distanceTriggerUsed && (DistanceTriggerAvailable || m_profileType == GPSProfileType.Friendly); }
            set { m_distanceTriggerUsed = value; }
        }

        public int DistanceTriggerDelta
        {
            // No clamp. The binary form writes it as UInt32, and the reader casts it back to int.
            get { return m_distanceTriggerDelta; }
            set { m_distanceTriggerDelta = value; }
        }

        public TimeSpan DistanceTriggerInterval
        {
            // Unlike the periodic and polling intervals, this getter does not clamp. The interval
            // is saved in whole seconds.
            get { return m_distanceTriggerInterval; }
            set { m_distanceTriggerInterval = value; }
        }

        #endregion DistanceTrigger

        #region TelemetryTrigger

        public bool TelemetryTriggerAvailable
        {
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool TelemetryTriggerUsed
        {
            get { return m_telemetryTriggerUsed && TelemetryTriggerAvailable; }
            set { m_telemetryTriggerUsed = value; }
        }

        #endregion TelemetryTrigger

        #region PttTrigger

        public bool PttTriggerAvailable
        {
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool PttTriggerUsed
        {
            get { return m_pttTriggerUsed && PttTriggerAvailable; }
            set { m_pttTriggerUsed = value; }
        }

        #endregion PttTrigger

        #region PttEmergencyTrigger

        public bool PttEmergencyTriggerAvailable
        {
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool PttEmergencyTriggerUsed
        {
            get { return m_pttEmergencyTriggerUsed && PttEmergencyTriggerAvailable; }
            set { m_pttEmergencyTriggerUsed = value; }
        }

        #endregion PttEmergencyTrigger

        #region PollingTrigger

        public bool PollingTriggerAvailable
        {
            get { return m_profileType == GPSProfileType.Mototrbo; }
        }

        public bool PollingTriggerUsed
        {
            // Only Mototrbo profiles can report polling as used. Both readers also force the raw
            // flag off for other types.
            get { return m_pollingTriggerUsed && PollingTriggerAvailable; }
            set { m_pollingTriggerUsed = value; }
        }

        public TimeSpan PollingTriggerInterval
        {
            get
            {
                // Reads are clamped to 1 s .. 5 min without changing the field: 0.5 s reads as 1
                // s, and 600 s reads as 300 s.
                if (m_pollingTriggerInterval.TotalSeconds < 1.0)
                    return TimeSpan.FromSeconds(1.0);
                if (m_pollingTriggerInterval.TotalSeconds > 5.0 * 60.0)
                    return TimeSpan.FromSeconds(5.0 * 60.0);

                return m_pollingTriggerInterval;
            }
            set { m_pollingTriggerInterval = value; }
        }

        public bool PollingExclusiveMode
        {
            // The binary form always writes and reads this value. XML writes it only while polling
            // is available and used.
            get { return m_pollingExclusiveMode; }
            set { m_pollingExclusiveMode = value; }
        }

        #endregion PollingTrigger

        #region Database

        public bool SaveToDatabase
        {
            // Saved in both forms. Nothing in this class acts on it beyond copying and persisting
            // it.
            get { return m_saveToDatabase; }
            set { m_saveToDatabase = value; }
        }

        #endregion Database

        public GPSProtocols GpsProtocol
        {
            get { return m_gpsProtocol; }
            set { m_gpsProtocol = value; }
        }

        public GpsPriority GpsPriority
        {
            get { return m_gpsPriority; }
            set { m_gpsPriority = value; }
        }

        public GpsChannelPriority GpsChannelPriority
        {
            get { return m_gpsChannelPriority; }
            set { m_gpsChannelPriority = value; }
        }

        public bool UseGpsAutoCorrect
        {
            get { return m_useGpsAutoCorrect; }
            set { m_useGpsAutoCorrect = value; }
        }

        public Reports.Filters.GPSCorrectParams GpsCorrectParams
        {
            // A read-only reference to the shared instance, so callers change the correction
            // settings in place.
            get { return m_gpsCorrectParams; }
        }

        /// <summary>
        /// Copies the name, description and every setting from source between BeginUpdate and
        /// EndUpdate; the finally block makes EndUpdate run even if a step throws. ID, IsDefault
        /// and m_profileType are left unchanged. Raw fields are copied, not the clamped or gated
        /// getter values.
        /// </summary>
        public void UpdateProperties(GPSProfile source)
        {
            BeginUpdate();
            try
            {
                Name = source.Name;
                Description = source.Description;

                this.m_manualMode = source.m_manualMode;
                this.m_resetOnNostartTimeout = source.m_resetOnNostartTimeout;
                this.m_gpsChannel = source.m_gpsChannel;
                this.m_fields = source.m_fields;
                this.m_connectPlusFastGps = source.m_connectPlusFastGps;

                this.m_beaconCount = source.m_beaconCount;
                this.m_countingTimeout = source.m_countingTimeout;

                this.m_periodicTriggerUsed = source.m_periodicTriggerUsed;
                this.m_periodicTriggerInterval = source.m_periodicTriggerInterval;

                this.m_emergencyTriggerUsed = source.m_emergencyTriggerUsed;
                this.m_emergencyTriggerAlarm = source.m_emergencyTriggerAlarm;

                this.m_distanceTriggerUsed = source.m_distanceTriggerUsed;
                this.m_distanceTriggerDelta = source.m_distanceTriggerDelta;
                this.m_distanceTriggerInterval = source.m_distanceTriggerInterval;

                this.m_telemetryTriggerUsed = source.m_telemetryTriggerUsed;

                this.m_pttTriggerUsed = source.m_pttTriggerUsed;
                this.m_pttEmergencyTriggerUsed = source.m_pttEmergencyTriggerUsed;

                this.m_pollingTriggerUsed = source.m_pollingTriggerUsed;
                this.m_pollingTriggerInterval = source.m_pollingTriggerInterval;
                this.m_pollingExclusiveMode = source.m_pollingExclusiveMode;

                this.m_saveToDatabase = source.m_saveToDatabase;

                this.m_gpsPriority = source.m_gpsPriority;
                this.m_gpsProtocol = source.m_gpsProtocol;
                this.m_gpsChannelPriority = source.m_gpsChannelPriority;

                this.m_useGpsAutoCorrect = source.m_useGpsAutoCorrect;
                // Updated in place, so the existing correction object and any outside reference to
                // it stay valid.
                this.m_gpsCorrectParams.Update(source.m_gpsCorrectParams);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Compares raw fields, and not the profile type, so profiles of different types can be
        /// equal. The alarm counts only through the pair used-and-alarm, so two profiles with the
        /// emergency trigger off are equal whatever their alarm flags. Correction parameters are
        /// compared only when both have auto-correct on. other must not be null, since its fields
        /// are read directly.
        /// </summary>
        public bool Equals(GPSProfile other)
        {
            return (Name == other.Name)
                && (Description == other.Description)
                && (m_manualMode == other.m_manualMode)
                && (m_resetOnNostartTimeout == other.m_resetOnNostartTimeout)
                && (m_gpsChannel == other.m_gpsChannel)
                && (m_connectPlusFastGps == other.m_connectPlusFastGps)
                && (m_gpsPriority == other.m_gpsPriority)
                && (m_gpsProtocol == other.m_gpsProtocol)
                && (m_gpsChannelPriority == other.m_gpsChannelPriority)
                && (m_fields == other.m_fields)
                && (m_beaconCount == other.m_beaconCount)
                && (m_countingTimeout == other.m_countingTimeout)
                && ((m_emergencyTriggerUsed && m_emergencyTriggerAlarm) == (other.m_emergencyTriggerUsed && other.m_emergencyTriggerAlarm))
                && EqualsPeriodicTrigger(other)
                && EqualsDistanceTrigger(other)
                && EqualsEmergencyTrigger(other)
                && EqualsTelemetryTrigger(other)
                && EqualsPttTrigger(other)
                && EqualsPttEmergencyTrigger(other)
                && EqualsPollingTrigger(other)
                && (m_pollingExclusiveMode == other.m_pollingExclusiveMode)
                && (m_useGpsAutoCorrect == other.m_useGpsAutoCorrect)
                && (!m_useGpsAutoCorrect || m_gpsCorrectParams.Equals(other.m_gpsCorrectParams));
        }

        /// <summary>
        /// Two profiles with the trigger off are equal whatever their intervals. When both have it
        /// on, channel, fields, beacon count and an interval within 0.1 s must match: 30.0 s and
        /// 30.05 s are equal, 30.0 s and 30.2 s are not.
        /// </summary>
        public bool EqualsPeriodicTrigger(GPSProfile other)
        {
            if (m_periodicTriggerUsed != other.m_periodicTriggerUsed)
                return false;

            if (!m_periodicTriggerUsed)
                return true;

            return (m_gpsChannel == other.m_gpsChannel)
                && (m_fields == other.m_fields)
                && (m_beaconCount == other.m_beaconCount)
                && (Math.Abs(m_periodicTriggerInterval.TotalSeconds - other.m_periodicTriggerInterval.TotalSeconds) < 0.1);
        }

        /// <summary>
        /// When both profiles have the trigger on, the delta must match exactly. The intervals are
        /// compared as truncated whole seconds, so 10.4 s and 10.9 s both give 10 and count as
        /// equal.
        /// </summary>
        public bool EqualsDistanceTrigger(GPSProfile other)
        {
            if (m_distanceTriggerUsed != other.m_distanceTriggerUsed)
                return false;

            if (!m_distanceTriggerUsed)
                return true;

            return (m_gpsChannel == other.m_gpsChannel)
                && (m_fields == other.m_fields)
                && (m_distanceTriggerDelta == other.m_distanceTriggerDelta)
                && (m_beaconCount == other.m_beaconCount)
                && ((int)m_distanceTriggerInterval.TotalSeconds == (int)other.m_distanceTriggerInterval.TotalSeconds);
        }

        /// <summary>
        /// When both profiles have the trigger on, channel, fields and beacon count must match. The
        /// alarm flag is checked in Equals.
        /// </summary>
        public bool EqualsEmergencyTrigger(GPSProfile other)
        {
            if (m_emergencyTriggerUsed != other.m_emergencyTriggerUsed)
                return false;

            if (!m_emergencyTriggerUsed)
                return true;

            return (m_gpsChannel == other.m_gpsChannel)
                && (m_fields == other.m_fields)
                && (m_beaconCount == other.m_beaconCount);
        }

        public bool EqualsTelemetryTrigger(GPSProfile other)
        {
            if (m_telemetryTriggerUsed != other.m_telemetryTriggerUsed)
                return false;

            if (!m_telemetryTriggerUsed)
                return true;

            return (m_gpsChannel == other.m_gpsChannel)
                && (m_fields == other.m_fields)
                && (m_beaconCount == other.m_beaconCount);
        }

        /// <summary>
        /// Only the on/off flag takes part, because this trigger has no further settings; the same
        /// holds for the PTT emergency trigger.
        /// </summary>
        public bool EqualsPttTrigger(GPSProfile other)
        {
            if (m_pttTriggerUsed != other.m_pttTriggerUsed)
                return false;

            return true;
        }

        public bool EqualsPttEmergencyTrigger(GPSProfile other)
        {
            if (m_pttEmergencyTriggerUsed != other.m_pttEmergencyTriggerUsed)
                return false;

            return true;
        }

        /// <summary>
        /// When both profiles have polling on, the raw intervals must match exactly, not the
        /// clamped getter values. So 0.5 s and 0.8 s differ, even though both read as 1 s.
        /// </summary>
        public bool EqualsPollingTrigger(GPSProfile other)
        {
            if (m_pollingTriggerUsed != other.m_pollingTriggerUsed)
                return false;

            if (!m_pollingTriggerUsed)
                return true;

            return m_pollingTriggerInterval == other.m_pollingTriggerInterval;
        }

        /// <summary>
        /// Writes the base class part and then every setting, holding LockManager.Lock on this
        /// object. The fixed order is read back field by field by Deserialize(BinaryReader). A
        /// section whose flag is false writes only the flag, so the stream length varies with the
        /// settings, and any change here needs the matching change in the reader.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                // IsDefault comes right after the base part, and the profile type follows it. The
                // reader needs the type before it reaches the polling section.
                writer.Write(IsDefault);

                writer.Write((byte)m_profileType);

                writer.Write(m_manualMode);
                writer.Write(m_resetOnNostartTimeout);
                writer.Write((byte)m_gpsChannel);
                writer.Write(m_connectPlusFastGps);
                writer.Write((UInt16)m_fields);

                writer.Write(m_beaconCount);
                // The cast keeps whole seconds only: 1.5 s is written as 1.
                writer.Write((UInt32)m_countingTimeout.TotalSeconds);

                #region Triggers

                {
                    #region Periodic

                    writer.Write(m_periodicTriggerUsed);
                    if (m_periodicTriggerUsed)
                    {
                        // Only the periodic interval is written in milliseconds, which keeps
                        // sub-second values: 7.5 s is written as 7500.
                        writer.Write((UInt32)m_periodicTriggerInterval.TotalMilliseconds);
                    }

                    #endregion Periodic

                    #region Emergency

                    writer.Write(m_emergencyTriggerUsed);
                    if (m_emergencyTriggerUsed)
                    {
                        writer.Write(m_emergencyTriggerAlarm);
                    }

                    #endregion Emergency

                    #region Distance

                    writer.Write(m_distanceTriggerUsed);
                    if (m_distanceTriggerUsed)
                    {
                        writer.Write((UInt32)m_distanceTriggerDelta);
                        writer.Write((UInt32)m_distanceTriggerInterval.TotalSeconds);
                    }

                    #endregion Distance

                    #region Telemetry

                    writer.Write(m_telemetryTriggerUsed);

                    #endregion Telemetry

                    #region Ptt

                    writer.Write(m_pttTriggerUsed);

                    #endregion Ptt

                    #region PttEmergency

                    writer.Write(m_pttEmergencyTriggerUsed);

                    #endregion PttEmergency

                    #region Polling

                    // Whether the polling flag is written depends on the profile type. The reader
                    // tests the same condition, and it can do so because it has already read the
                    // type.
                    if (PollingTriggerAvailable)
                    {
                        writer.Write(m_pollingTriggerUsed);
                        if (m_pollingTriggerUsed)
                        {
                            // Written as UInt16 whole seconds.
                            writer.Write((UInt16)m_pollingTriggerInterval.TotalSeconds);
                        }
                    }

                    #endregion Polling

                    // Written for every profile type, outside the polling block, so the reader
                    // always expects it here.
                    writer.Write(m_pollingExclusiveMode);
                }

                #endregion Triggers

                writer.Write(m_saveToDatabase);

                writer.Write((byte)m_gpsPriority);
                writer.Write((byte)m_gpsProtocol);
                writer.Write((byte)m_gpsChannelPriority);

                writer.Write(m_useGpsAutoCorrect);
                if (m_useGpsAutoCorrect)
                {
                    // Correction data follows only when auto-correct is on. The reader matches
                    // this, calling SetDisabled when it is off.
                    m_gpsCorrectParams.SerializeFull(writer);
                }
            }
        }

        /// <summary>
        /// Mirror of Serialize(BinaryWriter), under the same lock. When a trigger's flag is false,
        /// its settings are reset to the field defaults rather than kept from before, because the
        /// stream holds no values for them.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                IsDefault = reader.ReadBoolean();

                m_profileType = (GPSProfileType)reader.ReadByte();

                m_manualMode = reader.ReadBoolean();
                m_resetOnNostartTimeout = reader.ReadInt32();
                m_gpsChannel = (GPSChannel)reader.ReadByte();
                m_connectPlusFastGps = reader.ReadBoolean();
                m_fields = (GPSFields)reader.ReadUInt16();

                m_beaconCount = reader.ReadByte();
                m_countingTimeout = TimeSpan.FromSeconds(reader.ReadUInt32());

                #region Triggers

                {
                    #region Periodic

                    // The assignment inside the condition stores the flag and tests it in one
                    // step; the later trigger sections use the same form.
                    if ((m_periodicTriggerUsed = reader.ReadBoolean()))
                    {
                        m_periodicTriggerInterval = TimeSpan.FromMilliseconds(reader.ReadUInt32());
                    }
                    else
                    {
                        m_periodicTriggerInterval = TimeSpan.FromSeconds(30.0);
                    }

                    #endregion Periodic

                    #region Emergency

                    if ((m_emergencyTriggerUsed = reader.ReadBoolean()))
                    {
                        m_emergencyTriggerAlarm = reader.ReadBoolean();
                    }
                    else
                    {
                        m_emergencyTriggerAlarm = true;
                    }

                    #endregion Emergency

                    #region Distance

                    if ((m_distanceTriggerUsed = reader.ReadBoolean()))
                    {
                        m_distanceTriggerDelta = (int)reader.ReadUInt32();
                        m_distanceTriggerInterval = TimeSpan.FromSeconds(reader.ReadUInt32());
                    }
                    else
                    {
                        m_distanceTriggerDelta = 1000;
                        m_distanceTriggerInterval = TimeSpan.FromSeconds(10.0);
                    }

                    #endregion Distance

                    #region Telemetry

                    m_telemetryTriggerUsed = reader.ReadBoolean();

                    #endregion Telemetry

                    #region Ptt

                    m_pttTriggerUsed = reader.ReadBoolean();

                    #endregion Ptt

                    #region PttEmergency

                    m_pttEmergencyTriggerUsed = reader.ReadBoolean();

                    #endregion PttEmergency

                    #region Polling

                    // The && stops early: for types without polling no byte is read and polling is
                    // set off, which matches the writer skipping the flag.
                    if ((m_pollingTriggerUsed = (PollingTriggerAvailable && reader.ReadBoolean())))
                    {
                        m_pollingTriggerInterval = TimeSpan.FromSeconds(reader.ReadUInt16());
                    }
                    else
                    {
                        m_pollingTriggerInterval = TimeSpan.FromSeconds(30.0);
                    }

                    #endregion Polling

                    // Read for every profile type, matching the unconditional write.
                    m_pollingExclusiveMode = reader.ReadBoolean();
                }

                #endregion Triggers

                m_saveToDatabase = reader.ReadBoolean();

                m_gpsPriority = (GpsPriority)reader.ReadByte();
                m_gpsProtocol = (GPSProtocols)reader.ReadByte();
                m_gpsChannelPriority = (GpsChannelPriority)reader.ReadByte();

                m_useGpsAutoCorrect = reader.ReadBoolean();
                if (m_useGpsAutoCorrect)
                {
                    m_gpsCorrectParams.DeserializeFull(reader);
                }
                else
                {
                    // No correction data was stored, so the shared correction object is reset to
                    // its disabled state.
                    m_gpsCorrectParams.SetDisabled();
                }
            }
        }

        /// <summary>
        /// Writes the settings as attributes on node. Per-trigger values go into child elements
        /// only while their trigger is on, and correction goes into a child Correction element. No
        /// lock is taken here, unlike the binary writer.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            XmlDocument doc = node.OwnerDocument;

            XmlHelper.AppendAttribute(doc, node, "Version", C_VERSION);

            XmlHelper.AppendAttribute(doc, node, "Type", (byte)m_profileType);

            XmlHelper.AppendAttribute(doc, node, "Manual", m_manualMode);
            XmlHelper.AppendAttribute(doc, node, "RestartInterval", m_resetOnNostartTimeout);
            XmlHelper.AppendAttribute(doc, node, "ChannelType", (byte)m_gpsChannel);
            XmlHelper.AppendAttribute(doc, node, "CPFastGps", m_connectPlusFastGps);
            XmlHelper.AppendAttribute(doc, node, "Fields", (UInt16)m_fields);

            XmlHelper.AppendAttribute(doc, node, "BeaconCount", m_beaconCount);
            XmlHelper.AppendAttribute(doc, node, "CountingTimeout", (int)m_countingTimeout.TotalSeconds);

            #region Triggers

            {
                XmlHelper.AppendAttribute(doc, node, "PeriodicTrigger", m_periodicTriggerUsed);
                XmlHelper.AppendAttribute(doc, node, "EmergencyTrigger", m_emergencyTriggerUsed);
                XmlHelper.AppendAttribute(doc, node, "DistanceTrigger", m_distanceTriggerUsed);
                XmlHelper.AppendAttribute(doc, node, "TelemetryTrigger", m_telemetryTriggerUsed);
                XmlHelper.AppendAttribute(doc, node, "PttTrigger", m_pttTriggerUsed);
                XmlHelper.AppendAttribute(doc, node, "PttEmergencyTrigger", m_pttEmergencyTriggerUsed);
                if (PollingTriggerAvailable)
                    XmlHelper.AppendAttribute(doc, node, "PollingTrigger", m_pollingTriggerUsed);

                if (m_periodicTriggerUsed)
                {
                    // Invariant culture with one decimal keeps 7.5 s as "7.5" on any machine
                    // locale, and the reader parses it back as a float.
                    XmlHelper.AppendElement(doc, node, "PeriodicTriggerInterval", m_periodicTriggerInterval.TotalSeconds.ToString("0.0", CultureInfo.InvariantCulture));
                }

                if (m_distanceTriggerUsed)
                {
                    XmlHelper.AppendElement(doc, node, "DistanceTriggerDelta", m_distanceTriggerDelta);
                    XmlHelper.AppendElement(doc, node, "DistanceTriggerInterval", (int)m_distanceTriggerInterval.TotalSeconds);
                }

                if (m_emergencyTriggerUsed)
                {
                    XmlHelper.AppendElement(doc, node, "EmergencyTriggerAlarm", m_emergencyTriggerAlarm);
                }

                if (PollingTriggerAvailable && m_pollingTriggerUsed)
                {
                    // Uses default formatting, whereas the reader parses this element as an int.
                    XmlHelper.AppendElement(doc, node, "PollingTriggerInterval", m_pollingTriggerInterval.TotalSeconds.ToString());
                    // PollingExclusiveMode is written only in this branch, as an attribute.
                    XmlHelper.AppendAttribute(doc, node, "PollingExclusiveMode", m_pollingExclusiveMode);
                }
            }

            #endregion Triggers

            XmlHelper.AppendAttribute(doc, node, "SaveToDatabase", m_saveToDatabase);

            XmlHelper.AppendAttribute(doc, node, "LocationPriority", (byte)m_gpsPriority);
            XmlHelper.AppendAttribute(doc, node, "LocationProtocol", (byte)m_gpsProtocol);
            XmlHelper.AppendAttribute(doc, node, "ChannelPriority", (byte)m_gpsChannelPriority);

            {
                // The Correction child is always written with its Used flag, so the reader can
                // tell disabled correction from a missing element.
                XmlElement correction = XmlHelper.AppendElement(doc, node, "Correction");
                XmlHelper.AppendAttribute(correction.OwnerDocument, correction, "Used", m_useGpsAutoCorrect);
                if (m_useGpsAutoCorrect)
                {
                    m_gpsCorrectParams.Serialize(correction);
                }
            }
        }

        /// <summary>
        /// Reads the layout written by Serialize(XmlElement). Most missing attributes fall back to
        /// the current field value, so loading onto an existing profile keeps any setting the
        /// element lacks. Type falls back to MotorolaSolutions, and the two location enums fall
        /// back to 0. Parse throws on a present but malformed value.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            int version = node.TryGetAttributeInt("Version");

            m_profileType = (GPSProfileType)byte.Parse(node.GetAttributeValue("Type", ((byte)GPSProfileType.MotorolaSolutions).ToString()));

            m_manualMode = bool.Parse(node.GetAttributeValue("Manual", m_manualMode.ToString(CultureInfo.InvariantCulture)));
            m_resetOnNostartTimeout = node.TryGetAttributeInt("RestartInterval", m_resetOnNostartTimeout);
            m_gpsChannel = (GPSChannel)byte.Parse(node.GetAttributeValue("ChannelType", ((byte)m_gpsChannel).ToString(CultureInfo.InvariantCulture)));
            m_connectPlusFastGps = bool.Parse(node.GetAttributeValue("CPFastGps", m_connectPlusFastGps.ToString(CultureInfo.InvariantCulture)));
            m_fields = (GPSFields)UInt16.Parse(node.GetAttributeValue("Fields", ((UInt16)m_fields).ToString(CultureInfo.InvariantCulture)));
            // An Extended profile stored with Version 0 gets ActiveSources added to the fields it
            // read, since that version predates the flag.
            if (version == 0 && m_profileType == GPSProfileType.Extended)
                m_fields |= GPSFields.ActiveSources;

            m_beaconCount = byte.Parse(node.GetAttributeValue("BeaconCount", m_beaconCount.ToString(CultureInfo.InvariantCulture)));
            m_countingTimeout = TimeSpan.FromSeconds(int.Parse(node.GetAttributeValue("CountingTimeout",
                ((int)m_countingTimeout.TotalSeconds).ToString(CultureInfo.InvariantCulture))));

            #region Triggers

            {
                m_periodicTriggerUsed = node.TryGetAttributeBoolean("PeriodicTrigger", m_periodicTriggerUsed);
                m_emergencyTriggerUsed = node.TryGetAttributeBoolean("EmergencyTrigger", m_emergencyTriggerUsed);
                m_distanceTriggerUsed = node.TryGetAttributeBoolean("DistanceTrigger", m_distanceTriggerUsed);
                m_telemetryTriggerUsed = node.TryGetAttributeBoolean("TelemetryTrigger", m_telemetryTriggerUsed);
                m_pttTriggerUsed = node.TryGetAttributeBoolean("PttTrigger", m_pttTriggerUsed);
                m_pttEmergencyTriggerUsed = node.TryGetAttributeBoolean("PttEmergencyTrigger", m_pttEmergencyTriggerUsed);
                // Polling is forced off for types that do not offer it, whatever the attribute
                // says. This must run after Type is read, because PollingTriggerAvailable depends
                // on it.
                m_pollingTriggerUsed = PollingTriggerAvailable && node.TryGetAttributeBoolean("PollingTrigger", m_pollingTriggerUsed);

                if (m_periodicTriggerUsed)
                {
                    // Read as float seconds, which keeps half-second values such as 7.5 that the
                    // writer emits.
                    m_periodicTriggerInterval = TimeSpan.FromSeconds(node.TryGetFloat("PeriodicTriggerInterval", (float)m_periodicTriggerInterval.TotalSeconds));
                }
                else
                {
                    m_periodicTriggerInterval = TimeSpan.FromSeconds(30.0);
                }

                if (m_emergencyTriggerUsed)
                {
                    m_emergencyTriggerAlarm = node.TryGetBoolean("EmergencyTriggerAlarm", m_emergencyTriggerAlarm);
                }
                else
                {
                    m_emergencyTriggerAlarm = true;
                }

                if (m_distanceTriggerUsed)
                {
                    m_distanceTriggerDelta = node.TryGetInt("DistanceTriggerDelta", m_distanceTriggerDelta);
                    m_distanceTriggerInterval = TimeSpan.FromSeconds(node.TryGetInt("DistanceTriggerInterval",
                        (int)m_distanceTriggerInterval.TotalSeconds));
                }
                else
                {
                    m_distanceTriggerDelta = 1000;
                    m_distanceTriggerInterval = TimeSpan.FromSeconds(10.0);
                }

                if (m_pollingTriggerUsed)
                {
                    m_pollingTriggerInterval = TimeSpan.FromSeconds(
                        node.TryGetInt("PollingTriggerInterval", (int)m_pollingTriggerInterval.TotalSeconds));

                    m_pollingExclusiveMode = node.TryGetAttributeBoolean("PollingExclusiveMode", m_pollingExclusiveMode);
                }
                else
                {
                    m_pollingTriggerInterval = TimeSpan.FromSeconds(30.0);
                    // Exclusive mode is cleared when polling is off, whereas the binary reader
                    // keeps the stored value.
                    m_pollingExclusiveMode = false;
                }
            }

            #endregion Triggers

            m_saveToDatabase = bool.Parse(node.GetAttributeValue("SaveToDatabase", m_saveToDatabase.ToString(CultureInfo.InvariantCulture)));

            // Missing location priority and protocol fall back to 0, not to the current values,
            // unlike ChannelPriority on the next line.
            m_gpsPriority = (GpsPriority)byte.Parse(node.GetAttributeValue("LocationPriority", ((byte)0).ToString()));
            m_gpsProtocol = (GPSProtocols)byte.Parse(node.GetAttributeValue("LocationProtocol", ((byte)0).ToString()));
            m_gpsChannelPriority = (GpsChannelPriority)byte.Parse(node.GetAttributeValue("ChannelPriority", ((byte)m_gpsChannelPriority).ToString()));

            // A relative name finds a direct child Correction element. If there is none,
            // auto-correct and its parameters keep their current values.
            XmlElement correction = node.SelectSingleNode("Correction") as XmlElement;
            if (correction != null)
            {
                m_useGpsAutoCorrect = correction.TryGetAttributeBoolean("Used");
                if (m_useGpsAutoCorrect)
                {
                    m_gpsCorrectParams.Deserialize(correction);
                }
                else
                {
                    m_gpsCorrectParams.SetDisabled();
                }
            }
        }

        public void Serialize(TrboCommand cmd)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.MarkingXmlDocument();
            Serialize(node);

            cmd.RemoveParameters();
            cmd.AddParameter("@id", ID);
            cmd.AddParameter("@name", Name);
            cmd.AddParameter("@description", Description);
            cmd.AddParameter("@is_default", IsDefault);
            cmd.AddParameter("@profileType", (byte)4);
            cmd.AddParameter("@data", doc.OuterXml);
        }

        /// <summary>
        /// Loads from a row with name, description, is_default, id and data columns. A default row
        /// gets ID 0 and its id column is not read. The data column must hold the XML that
        /// Serialize(TrboCommand) stores; LoadXml throws if the text is not well-formed. The
        /// profile type comes from that XML, not from a column.
        /// </summary>
        public void Deserialize(System.Data.Common.DbDataReader reader)
        {
            Name = Convert.ToString(reader["name"]);
            Description = Convert.ToString(reader["description"]);
            IsDefault = Convert.ToBoolean(reader["is_default"]);
            if (IsDefault)
                ID = 0;
            else
                ID = Convert.ToInt32(reader["id"]);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Convert.ToString(reader["data"]));
            Deserialize(doc.DocumentElement);
        }
    }
}
