/*
 * Base class for geofencing rules. It keeps the shared identity, enable flag, notification
 * settings, device selection and schedule, and it defines one versioned binary layout for all of
 * them. Serialize writes the version and rule type, then the shared fields, then calls a fixed
 * sequence of protected hooks that subclasses override for their own sections. Deserialize reads
 * the same sequence and passes the stream's version byte to every hook, so each can accept older
 * layouts. Rules compare and hash by id alone, and a static counter shared by all rules supplies
 * ids for new ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.TimeInterval;
using GALVETIX.Time;
using GALVETIX.Lock;
using CylaVan.Objects.Notification;

namespace CylaVan.Objects.Policies.Geofencing
{
    public abstract class GeofencingRuleBase : ISerializableObject
    {
        public abstract RuleType GeofencingType { get; }

        /// <summary>
        /// This is the version that gets written; the version checks when reading compare against
        /// the byte read from the stream, not against this constant.
        /// </summary>
        protected const byte C_VERSION = 22;

        #region Fields

        /// <summary>
        /// Process-wide counter; loading a rule moves it past the loaded id, so ids handed out
        /// here stay clear of ids loaded from a stream.
        /// </summary>
        protected static int s_nextListId;

        /// <summary>
        /// This is the rule's identity: Equals and GetHashCode use it alone.
        /// </summary>
        protected int m_id;
        protected string m_name = string.Empty;
        protected string m_description = string.Empty;
        protected bool m_enabled = true;

        protected bool m_autoResetAlarm;
        protected PolicyNotification m_noteNotification = new PolicyNotification();

        protected bool m_sendNotifications;
        protected NotificationRecipients m_recipients = new NotificationRecipients();

        /// <summary>
        /// Key and value are both the device id; SortedList keeps the keys ascending, so devices
        /// serialize in that order.
        /// </summary>
        protected SortedList< int, int > m_selectedDevices = new SortedList< int, int >();
        /// <summary>
        /// When true, every device counts as selected whatever the list holds.
        /// </summary>
        protected bool m_devicesControlAll = true;

        #endregion

        #region Proerties

        /// <summary>
        /// Rebuilt as a new object when reading layouts 6 to 19, which stored the schedule in older
        /// forms.
        /// </summary>
        public WorkingHours WorkingHours { get; set; } = new WorkingHours();

        #endregion

        #region Constructors

        protected GeofencingRuleBase()
        {
            // Pre-increment: the first rule created in a process with nothing loaded gets 1, and
            // after loading ids up to 40 the next new rule gets 41.
            m_id = ++s_nextListId;
        }

        /// <summary>
        /// The id comes from the stream; s_nextListId is moved past it when needed.
        /// </summary>
        protected GeofencingRuleBase( BinaryReader reader )
        {
            // Derived field and property initializers run before this base constructor, so their
            // defaults are in place while the hooks read, and derived constructor bodies run only
            // after reading finishes.
            Deserialize( reader );
        }

        #endregion

        #region General Props

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public bool AutoResetAlarm
        {
            get { return m_autoResetAlarm; }
            set { m_autoResetAlarm = value; }
        }

        public PolicyNotification NoteNotification
        {
            get { return m_noteNotification; }
            set { m_noteNotification = value; }
        }

        public bool SendNotifications
        {
            get { return m_sendNotifications; }
            set { m_sendNotifications = value; }
        }

        public CylaVan.Objects.Notification.NotificationRecipients Recipients
        {
            get { return m_recipients; }
            set { m_recipients = value; }
        }

        #endregion

        /// <summary>
        /// Returns a copy, so changes to the list do not alter the rule's selection.
        /// </summary>
        public List< int > GetSelectedDevices()
        {
            return new List< int >( m_selectedDevices.Keys );
        }

        public bool DevicesControlAll
        {
            get { return m_devicesControlAll; }
            set { m_devicesControlAll = value; }
        }

        /// <summary>
        /// With DevicesControlAll set, this returns true for any id; otherwise it returns true only
        /// for listed ids.
        /// </summary>
        public virtual bool IsDeviceProcessing( int deviceId )
        {
            using (LockManager.Lock(this))
            {
                return m_devicesControlAll || m_selectedDevices.ContainsKey( deviceId );
            }
        }

        public void ClearDevices()
        {
            using (LockManager.Lock(this))
            {
                m_selectedDevices.Clear();
            }
        }

        public void AddDevice( int deviceId )
        {
            using (LockManager.Lock(this))
            {
                // The guard makes a repeat add a no-op, since SortedList.Add throws on a key that
                // already exists.
                if (!m_selectedDevices.ContainsKey( deviceId ))
                {
                    m_selectedDevices.Add( deviceId, deviceId );
                }
            }
        }

        public void RemoveDevice( int deviceId )
        {
            using (LockManager.Lock(this))
            {
                if (m_selectedDevices.ContainsKey( deviceId ))
                {
                    m_selectedDevices.Remove( deviceId );
                }
            }
        }

        public bool StoppedBySchedule { get; set; }

        #region Protected Methods

        /// <summary>
        /// Writes the all-devices flag, then an Int32 count, then each id in ascending order.
        /// </summary>
        protected void serializeDevices( BinaryWriter writer )
        {
            writer.Write( m_devicesControlAll );
            writer.Write( m_selectedDevices.Count );
            foreach (int deviceId in m_selectedDevices.Keys)
            {
                writer.Write( deviceId );
            }
        }

        /// <summary>
        /// The list is not cleared here, so ids are added to the current contents, and AddDevice
        /// skips duplicates. The version argument is not used.
        /// </summary>
        protected void deserializeDevices( BinaryReader reader, byte version )
        {
            m_devicesControlAll = reader.ReadBoolean();

            int nCount = reader.ReadInt32();
            for (int i = 0; i < nCount; i++)
            {
                AddDevice( reader.ReadInt32() );
            }
        }

        protected void serializeScheduler( BinaryWriter writer )
        {
            writer.Write( StoppedBySchedule );
            WorkingHours.Serialize( writer );
        }

        /// <summary>
        /// From version 20, WorkingHours reads its own format. Versions 6 to 19 hold an activated
        /// flag, one start time and one end time, then the days. Before version 6 only the stopped
        /// flag exists, and WorkingHours keeps its default.
        /// </summary>
        protected void deserializeScheduler( BinaryReader reader, byte version )
        {
            StoppedBySchedule = reader.ReadBoolean();
            if (version >= 20)
            {
                WorkingHours.Deserialize( reader );
            } 
            else if (version >= 6)
            {
                var activated = reader.ReadBoolean();
                // Up to version 16 each time is a raw Int64 passed to the DateTimeEx constructor;
                // later versions use ReadDateTimeEx.
                var startTime = version > 16 ? reader.ReadDateTimeEx() : new DateTimeEx( reader.ReadInt64() );
                var endTime = version > 16 ? reader.ReadDateTimeEx() : new DateTimeEx( reader.ReadInt64() );

                if (version < 18)
                {
                    var wh = new WorkingHours { Activated = activated };
                    // Bit n of this byte stands for the DayOfWeek value n, with Sunday as 0. For
                    // example, 34 has bits 1 and 5 set, so Monday and Friday each get the shared
                    // start-to-end interval.
                    var days = reader.ReadByte();
                    foreach (DayOfWeek value in Enum.GetValues( typeof( DayOfWeek ) ))
                    {
                        if ((days & (1 << (int)value)) != 0)
                        {
                            wh.DayIntervals.Add( new DayInterval( value, startTime, endTime ) );
                        }
                    }

                    WorkingHours = wh;
                }
                else
                {
                    var wh = new WorkingHours { Activated = activated };
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        // In versions 18 and 19 only the first UTC day of each stored interval is
                        // kept, and its times are replaced by the shared start and end.
                        DayInterval di = DayInterval.Deserialize( reader );
                        di = new DayInterval( di.GetUtcDays().First(), startTime, endTime );
                        wh.DayIntervals.Add( di );
                    }

                    WorkingHours = wh;
                }
            }
        }

        /// <summary>
        /// The base versions of these hooks write and read nothing. A subclass that overrides one
        /// side of a pair must override the other with the same byte order.
        /// </summary>
        protected virtual void serializeSpeed( BinaryWriter writer )
        { }

        protected virtual void deserializeSpeed( BinaryReader reader, byte version )
        { }

        protected virtual void serializeLoneWorker( BinaryWriter writer )
        { }

        protected virtual void deserializeLoneWorker( BinaryReader reader, byte version )
        { }

        protected virtual void serializeTimer( BinaryWriter writer )
        { }

        protected virtual void deserializeTimer( BinaryReader reader, byte version )
        { }

        protected virtual void serializeRegions( BinaryWriter writer )
        { }

        protected virtual void deserializeRegions( BinaryReader reader, byte version )
        { }

        protected virtual void serializeBeacons( BinaryWriter writer )
        { }

        protected virtual void deserializeBeacons( BinaryReader reader, byte version )
        { }

        protected virtual void serializeCustomData( BinaryWriter writer )
        { }

        protected virtual void deserializeCustomData( BinaryReader reader, byte version )
        { }

        #endregion

        #region Overrides

        /// <summary>
        /// The hook order here fixes the stream layout; Deserialize calls the matching hooks in the
        /// same order.
        /// </summary>
        public virtual void Serialize( BinaryWriter writer )
        {
            using (LockManager.Lock(this))
            {
                writer.Write( C_VERSION );
                // The type byte lets GeofencingRuleFactory pick the class before parsing;
                // Deserialize skips it.
                writer.Write( (byte)GeofencingType);

                writer.Write( m_id );
                writer.Write( m_name );
                writer.Write( m_description );
                writer.Write( m_enabled );

                writer.Write( m_autoResetAlarm );
                m_noteNotification.Serialize( writer );

                writer.Write( m_sendNotifications );
                m_recipients.Serialize( writer );

                serializeSpeed( writer );
                serializeRegions( writer );
                serializeDevices( writer );
                serializeLoneWorker( writer );
                serializeScheduler( writer );
                serializeBeacons( writer );
                serializeCustomData( writer );
                serializeTimer( writer );
            }
        }

        public virtual void Deserialize( BinaryReader reader )
        {
            using (LockManager.Lock(this))
            {
                var version = reader.ReadByte();
                // Streams before version 7 have no type byte.
                if (version >= 7)
                {
                    reader.ReadByte(); // ruleType
                }

                m_id = reader.ReadInt32();
                // Moves the shared counter past every loaded id, so rules created later get higher
                // ids.
                if (m_id > s_nextListId)
                {
                    s_nextListId = m_id;
                }
                m_name = reader.ReadString();
                m_description = reader.ReadString();
                m_enabled = reader.ReadBoolean();

                // Before version 3 there is no auto-reset flag, so it keeps its false default.
                if (version >= 3)
                {
                    m_autoResetAlarm = reader.ReadBoolean();
                }

                // PolicyNotification reads its own data from the reader, and this new instance
                // replaces the previous one.
                m_noteNotification = new PolicyNotification( reader );

                // Versions 9 to 13 store recipients in the older format and version 14 onward in
                // the current one. Earlier streams have no recipients section, so the existing
                // recipients object is kept.
                if (version >= 9 && version < 14)
                {
                    m_sendNotifications = reader.ReadBoolean();
                    m_recipients.DeserializeOld( reader );
                }
                else if (version > 13)
                {
                    m_sendNotifications = reader.ReadBoolean();
                    m_recipients.Deserialize( reader );
                }

                // Versions are passed along unchanged, so each hook decides which of its fields
                // the stream contains.
                deserializeSpeed( reader, version );
                deserializeRegions( reader, version );
                deserializeDevices( reader, version );
                deserializeLoneWorker( reader, version );
                deserializeScheduler( reader, version );
                deserializeBeacons( reader, version );
                deserializeCustomData( reader, version );
                deserializeTimer( reader, version );
            }
        }

        /// <summary>
        /// Matches Equals, so rules with the same id land in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return m_id;
        }

        public override bool Equals( object obj )
        {
            var lerule = obj as GeofencingRuleBase;
            if (null == lerule)
            {
                return false;
            }

            if (ReferenceEquals( this, lerule ))
            {
                return true;
            }

            // Only ids are compared, so rules of different subclasses that share an id count as
            // equal.
            return m_id == lerule.ID;
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
