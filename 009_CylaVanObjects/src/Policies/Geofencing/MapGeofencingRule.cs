/*
 * Geofencing rule for map regions that adds speed limits, region selection, a lone-worker choice
 * and timer selection to the base rule. It overrides the base's speed, regions, lone-worker and
 * timer hooks, so its sections appear in the stream in the base's order. The property initializers
 * also act as defaults for any field an older stream lacks, because they are set before the base
 * reading constructor calls the hooks. Region and timer lookups lock the rule instance through
 * LockManager, the same lock the base takes around Serialize and Deserialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies.Geofencing
{
    public class MapGeofencingRule : GeofencingRuleBase
    {
        #region Properties

        #region Speed Control

        public bool SpeedSendAlarm { get; set; } = true;
        public SpeedControlMode SpeedMode { get; set; } = SpeedControlMode.Everywhere;
        public double SpeedMaxSpeed { get; set; } = 60;
        public double SpeedMinSpeed { get; set; } = 10;

        /// <summary>
        /// Defaults to 90 seconds; it is stored as whole seconds in a UInt16.
        /// </summary>
        private TimeSpan m_speedIdleTime = TimeSpan.FromSeconds(90);
        public PolicyNotification SpeedNotification { get; set; } = new PolicyNotification();

        #endregion

        #region Regions Control

        public bool RegionSendAlarm { get; set; } = true;
        public RegionControlMode RegionMode { get; set; } = RegionControlMode.NoLeaveAll;
        /// <summary>
        /// When true, every region counts as selected whatever SelectedRegions holds.
        /// </summary>
        public bool RegionControlAll { get; set; } = true;
        
        public PolicyNotification RegionChangeNotification { get; set; } = new PolicyNotification();
        public SortedSet< int > SelectedRegions { get; set; } = new SortedSet< int >();

        #endregion

        #region start or stop timers control

        /// <summary>
        /// The all flags default to true, so a new rule treats every start and stop timer as
        /// selected.
        /// </summary>
        public bool StartTimersControlAll { get; set; } = true;
        public HashSet< int > SelectedStartTimers { get; set; } = new HashSet< int >();

        public bool StopTimersControlAll { get; set; } = true;
        public HashSet< int > SelectedStopTimers { get; set; } = new HashSet< int >();

        #endregion
        #endregion

        #region Constructor

        public MapGeofencingRule()
        {
        }

        public MapGeofencingRule(BinaryReader reader) : base( reader )
        {
        }

        #endregion

        #region Public Methods

        #region Speed Control

        public override RuleType GeofencingType
        {
            get { return RuleType.MapRegion; }
        }

        /// <summary>
        /// True if any of the three checks is on; SpeedMode is not considered here.
        /// </summary>
        public bool SpeedEnabled
        {
            get { return ControlMaxSpeed || ControlMinSpeed || ControlIdleTime; }
        }

        public bool ControlMaxSpeed { get; set; }
        public bool ControlMinSpeed { get; set; }
        public bool ControlIdleTime { get; set; }

        public TimeSpan SpeedIdleTime
        {
            get { return m_speedIdleTime; }
            set { m_speedIdleTime = value; }
        }

        #endregion

        #region Regions Control

        public bool RegionsEnabled
        {
            // Every mode except NoControl counts as enabled.
            get { return RegionMode != RegionControlMode.NoControl; }
        }

        public bool IsRegionProcessing(int regionId)
        {
            using (LockManager.Lock(this))
            {
                // With RegionControlAll set, this returns true for any region id.
                return RegionControlAll || SelectedRegions.Contains( regionId );
            }
        }

        public void ClearRegions()
        {
            using (LockManager.Lock(this))
            {
                SelectedRegions.Clear();
            }
        }

        public void AddRegion( int regionId )
        {
            using (LockManager.Lock(this))
            {
                if (!SelectedRegions.Contains( regionId ))
                {
                    SelectedRegions.Add( regionId );
                }
            }
        }

        public void RemoveRegion( int regionId )
        {
            using (LockManager.Lock(this))
            {
                if (SelectedRegions.Contains( regionId ))
                {
                    SelectedRegions.Remove( regionId );
                }
            }
        }

        #endregion

        #region Workers Control

        public bool LoneWorkersEnabled { get; set; }
        /// <summary>
        /// Holds a single worker id; reading the old layout treats 0 as not yet chosen.
        /// </summary>
        public int SelectedLoneWorker { get; set; }
        public bool OnlyOnlineRadios { get; set; }
        #endregion

        #region Timers Control

        public bool TimersEnabled { get; set; }

        /// <summary>
        /// Takes no lock. It is true whenever either all flag is set or either list has an id, so a
        /// rule with default settings returns true. TimersEnabled is not checked.
        /// </summary>
        public bool IsProcessTimers()
        {
            return StartTimersControlAll ||
                   SelectedStartTimers.Count > 0 ||
                   StopTimersControlAll ||
                   SelectedStopTimers.Count > 0;
        }

        public bool IsStartTimer( int timerId )
        {
            using (LockManager.Lock(this))
            {
                return StartTimersControlAll || SelectedStartTimers.Contains( timerId );
            }
        }

        public bool IsStopTimer( int timerId )
        {
            using (LockManager.Lock(this))
            {
                return StopTimersControlAll || SelectedStopTimers.Contains( timerId );
            }
        }

        public void ClearStartTimers()
        {
            using (LockManager.Lock(this))
            {
                SelectedStartTimers.Clear();
            }
        }

        public void ClearStopTimers()
        {
            using (LockManager.Lock(this))
            {
                SelectedStopTimers.Clear();
            }
        }

        public void AddStartTimer( int timerId )
        {
            using (LockManager.Lock(this))
            {
                // HashSet.Add ignores an id that is already present, so no guard is needed.
                SelectedStartTimers.Add( timerId );
            }
        }

        public void AddStopTimer( int timerId )
        {
            using (LockManager.Lock(this))
            {
                SelectedStopTimers.Add( timerId );
            }
        }

        #endregion
        #endregion

        #region Protected Methods

        /// <summary>
        /// The current layout is enabled flag, worker id, then the online-only flag.
        /// </summary>
        protected override void serializeLoneWorker( BinaryWriter writer )
        {
            writer.Write( LoneWorkersEnabled );
            writer.Write( SelectedLoneWorker );
            writer.Write( OnlyOnlineRadios );
        }

        protected override void deserializeLoneWorker( BinaryReader reader, byte version )
        {
            // Versions 4 to 20 stored the enabled flag, an unused boolean and a list of worker
            // ids; before version 4 there is no section, and the defaults stay.
            if (version >= 4 && version < 21)
            {
                LoneWorkersEnabled = reader.ReadBoolean();

                // This value is read only to keep the stream aligned and is not used.
                reader.ReadBoolean();

                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int workerId = reader.ReadInt32();
                    // Only the first nonzero id is kept. For example, a stored list [5, 9] gives
                    // 5, and [0, 9] gives 9.
                    if (SelectedLoneWorker == 0)
                    {
                        SelectedLoneWorker = workerId;
                    }
                }
            }
            else if (version > 20)
            {
                LoneWorkersEnabled = reader.ReadBoolean();
                SelectedLoneWorker = reader.ReadInt32();
                // Version 21 ends after the worker id; the online-only flag exists from version
                // 22.
                if (version > 21)
                {
                    OnlyOnlineRadios = reader.ReadBoolean();
                }
            }
        }

        protected override void serializeTimer( BinaryWriter writer )
        {
            writer.Write( TimersEnabled );

            writer.Write( StartTimersControlAll );
            // Written through a BinaryWriter helper for integer sets, which ReadHashSetOfInt reads
            // back.
            writer.Write( SelectedStartTimers );

            writer.Write( StopTimersControlAll );
            writer.Write( SelectedStopTimers );
        }

        protected override void deserializeTimer( BinaryReader reader, byte version )
        {
            // Before version 12 there is no timer section, so the flags and sets keep their
            // initializer defaults.
            if (version >= 12)
            {
                TimersEnabled = reader.ReadBoolean();

                StartTimersControlAll = reader.ReadBoolean();
                SelectedStartTimers = reader.ReadHashSetOfInt();

                StopTimersControlAll = reader.ReadBoolean();
                SelectedStopTimers = reader.ReadHashSetOfInt();
            }
        }

        protected override void serializeRegions( BinaryWriter writer )
        {
            writer.Write( (byte)RegionMode );
            writer.Write( RegionSendAlarm );
            writer.Write( RegionControlAll );
            RegionChangeNotification.Serialize( writer );
            writer.Write( SelectedRegions.Count );
            foreach (int regionId in SelectedRegions)
            {
                writer.Write( regionId );
            }
        }

        protected override void deserializeRegions( BinaryReader reader, byte version )
        {
            // Versions 2 to 10 hold an extra boolean before the mode, which is read and discarded.
            if (version >= 2 && version < 11)
            {
                reader.ReadBoolean();
            }

            RegionMode = (RegionControlMode)reader.ReadByte();
            if (version >= 2)
            {
                RegionSendAlarm = reader.ReadBoolean();
            }

            RegionControlAll = reader.ReadBoolean();
            RegionChangeNotification = new PolicyNotification( reader );
            // Cleared before the ids are added, unlike the device list in the base.
            SelectedRegions.Clear();
            int nCount = reader.ReadInt32();
            for (int i = 0; i < nCount; i++)
            {
                AddRegion( reader.ReadInt32() );
            }

            // Streams before version 13 kept the alert flag on the general note; it is copied here
            // and cleared on the general note.
            if (version < 13)
            {
                RegionChangeNotification.SendAlert = m_noteNotification.SendAlert;
                m_noteNotification.SendAlert = false;
            }
        }

        protected override void serializeSpeed( BinaryWriter writer )
        {
            writer.Write( (byte)SpeedMode );
            writer.Write( ControlMaxSpeed );
            writer.Write( SpeedMaxSpeed );
            writer.Write( ControlIdleTime );
            // The cast drops fractions, so 90.7 seconds is stored as 90.
            writer.Write( (UInt16)( m_speedIdleTime.TotalSeconds ) );
            writer.Write( SpeedSendAlarm );
            writer.Write( ControlMinSpeed );
            writer.Write( SpeedMinSpeed );
            SpeedNotification.Serialize( writer );
        }

        protected override void deserializeSpeed( BinaryReader reader, byte version )
        {
            var alarmOnImproper = false;
            // Streams before version 11 start with a boolean that stands in for ControlMaxSpeed
            // when the stream is older than version 5.
            if (version < 11)
            {
                alarmOnImproper = reader.ReadBoolean();
            }

            SpeedMode = (SpeedControlMode)reader.ReadByte();
            if (version >= 5)
            {
                ControlMaxSpeed = reader.ReadBoolean();
            }
            else
            {
                ControlMaxSpeed = alarmOnImproper;
            }
            // From version 15 the limit is a double; earlier streams hold an Int32, which is
            // widened.
            if (version >= 15)
            {
                SpeedMaxSpeed = reader.ReadDouble();
            }
            else
            {
                SpeedMaxSpeed = reader.ReadInt32();
            }
            // Before version 5 the idle fields are absent, so ControlIdleTime stays false and the
            // idle time stays 90 seconds.
            if (version >= 5)
            {
                ControlIdleTime = reader.ReadBoolean();
                m_speedIdleTime = new TimeSpan( 0, 0, reader.ReadUInt16() );
            }

            if (version >= 2)
            {
                SpeedSendAlarm = reader.ReadBoolean();
            }

            // The minimum-speed check and its value exist only from version 10, using the same
            // double-or-Int32 rule as the maximum.
            if (version >= 10)
            {
                ControlMinSpeed = reader.ReadBoolean();
                if (version >= 15)
                {
                    SpeedMinSpeed = reader.ReadDouble();
                }
                else
                {
                    SpeedMinSpeed = reader.ReadInt32();
                }
            }

            SpeedNotification = new PolicyNotification( reader );

            // Same move of the alert flag as in deserializeRegions, applied to the speed
            // notification for streams before version 13.
            if (version < 13)
            {
                SpeedNotification.SendAlert = m_noteNotification.SendAlert;
                m_noteNotification.SendAlert = false;
            }
        }

        #endregion
    }
}
