/*
 * Holds a beacon-based geofencing rule: which beacons, start timers and stop timers it reacts to,
 * plus lone-worker settings. Each selection pairs a ControlAll flag with a set of ids, and a check
 * passes when the flag is set or the id is listed, so the set only matters while its flag is
 * false. Most checks and set changes run under LockManager on this instance. The base class drives
 * binary persistence through the protected section overrides, passing a version byte to each
 * reader.
 */
using GALVETIX.Lock;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.Geofencing
{
  public class BeaconGeofencingRule : GeofencingRuleBase
  {
    public bool RegionSendAlarm { get; set; } = true;

    public BeaconControlMode RegionMode { get; set; } = BeaconControlMode.NoLeaveAll;

    public bool BeaconsControlAll { get; set; } = true;

    public PolicyNotification RegionChangeNotification { get; set; } = new PolicyNotification();

    /// <summary>
    /// Used as an ordered set: key and value are always the same beacon id, so only Keys matters,
    /// and serialization writes the keys in ascending order.
    /// </summary>
    public SortedList<int, int> SelectedBeacons { get; set; } = new SortedList<int, int>();

    public bool StartTimersControlAll { get; set; } = true;

    public HashSet<int> SelectedStartTimers { get; set; } = new HashSet<int>();

    public bool StopTimersControlAll { get; set; } = true;

    public HashSet<int> SelectedStopTimers { get; set; } = new HashSet<int>();

    #region Constructors

    public BeaconGeofencingRule()
    {
    }

    public BeaconGeofencingRule( BinaryReader reader ) : base( reader )
    {
    }

    #endregion

    public override RuleType GeofencingType => RuleType.Beacon;

    #region Beacons

    /// <summary>
    /// True for every id while BeaconsControlAll is set; otherwise only for added ids. For example,
    /// with the flag off and beacons 3 and 7 selected, 7 passes and 5 fails.
    /// </summary>
    public bool IsBeaconProcessing( int beaconId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return BeaconsControlAll || SelectedBeacons.ContainsKey( beaconId );
    }

    public void ClearBeacons()
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        SelectedBeacons.Clear();
    }

    /// <summary>
    /// Duplicates are ignored here because SortedList.Add throws on an existing key.
    /// </summary>
    public void AddBeacon( int beaconId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( !SelectedBeacons.ContainsKey( beaconId ) )
        {
          SelectedBeacons.Add( beaconId, beaconId ); // because SortedList does not support SortedSet in reverse sequence
        }
      }
    }

    /// <summary>
    /// Removing an id that is not selected does nothing.
    /// </summary>
    public void RemoveBeacon( int beaconId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( SelectedBeacons.ContainsKey( beaconId ) )
        {
          SelectedBeacons.Remove( beaconId );
        }
      }
    }

    #endregion

    #region Lone worker

    public bool LoneWorkersEnabled { get; set; }

    public int SelectedLoneWorker { get; set; } = 0;

    public bool OnlyOnlineRadios { get; set; }

    #endregion

    #region Timer

    public bool TimersEnabled { get; set; }

    /// <summary>
    /// True when either timer selection could match some id, meaning a ControlAll flag is set or
    /// its set holds at least one id; false only when both flags are off and both sets are empty.
    /// </summary>
    public Boolean IsProcessTimers()
    {
      return StartTimersControlAll
          || SelectedStartTimers.Count > 0
          || StopTimersControlAll
          || SelectedStopTimers.Count > 0;
    }

    public Boolean IsStartTimer( Int32 timerId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return StartTimersControlAll || SelectedStartTimers.Contains( timerId );
    }

    public Boolean IsStopTimer( Int32 timerId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return StopTimersControlAll || SelectedStopTimers.Contains( timerId );
    }

    public void ClearStartTimers()
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        SelectedStartTimers.Clear();
    }

    public void ClearStopTimers()
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        SelectedStopTimers.Clear();
    }

    public void AddStartTimer( Int32 timerId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        SelectedStartTimers.Add( timerId );
    }

    public void AddStopTimer( Int32 timerId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        SelectedStopTimers.Add( timerId );
    }

    #endregion

    #region Serialization

    protected override void serializeLoneWorker( BinaryWriter writer )
    {
      writer.Write( LoneWorkersEnabled );
      writer.Write( SelectedLoneWorker );
      writer.Write( OnlyOnlineRadios );
    }

    /// <summary>
    /// Three layouts, chosen by version. Up to 7, nothing is read and the defaults stay. From 8 to
    /// 20, the stream holds an enabled flag, an unused control-all flag and a list of ids. From 21,
    /// it holds the enabled flag and one id, with OnlyOnlineRadios added from 22.
    /// </summary>
    protected override void deserializeLoneWorker( BinaryReader reader, byte version )
    {
      if ( version > 7 && version < 21 )
      {
        LoneWorkersEnabled = reader.ReadBoolean();
        bool loneWorkersControlAll = reader.ReadBoolean();
        int selectedLoneWorkersCount = reader.ReadInt32();
        // Every listed id must be read to keep the stream aligned, but only the first one read is
        // kept while SelectedLoneWorker is still 0. For example, ids 5 then 9 give 5.
        for ( int i = 0; i < selectedLoneWorkersCount; ++i )
        {
          Int32 id = reader.ReadInt32();
          if ( SelectedLoneWorker == 0 )
            SelectedLoneWorker = id;
        }
      }
      else if ( version > 20 )
      {
        LoneWorkersEnabled = reader.ReadBoolean();
        SelectedLoneWorker = reader.ReadInt32();
        if ( version > 21 )
        {
          OnlyOnlineRadios = reader.ReadBoolean();
        }
      }
    }

    protected override void serializeTimer( BinaryWriter writer )
    {
      writer.Write( TimersEnabled );
      writer.Write( StartTimersControlAll );
      writer.Write( SelectedStartTimers );
      writer.Write( StopTimersControlAll );
      writer.Write( SelectedStopTimers );
    }

    /// <summary>
    /// Streams before version 12 carry no timer section, so the defaults remain: all timers
    /// controlled and both sets empty.
    /// </summary>
    protected override void deserializeTimer( BinaryReader reader, byte version )
    {
      if ( version >= 12 )
      {
        TimersEnabled = reader.ReadBoolean();
        StartTimersControlAll = reader.ReadBoolean();
        SelectedStartTimers = reader.ReadHashSetOfInt();
        StopTimersControlAll = reader.ReadBoolean();
        SelectedStopTimers = reader.ReadHashSetOfInt();
      }
    }

    protected override void serializeBeacons( BinaryWriter writer )
    {
      writer.Write( RegionSendAlarm );
      writer.Write( (byte) RegionMode );
      writer.Write( BeaconsControlAll );
      writer.Write( SelectedBeacons.Count );
      foreach ( int id in SelectedBeacons.Keys )
      {
        writer.Write( id );
      }
      RegionChangeNotification.Serialize( writer );
    }

    /// <summary>
    /// Fields must be read in the exact order serializeBeacons writes them. Existing beacons are
    /// cleared first and ids go through AddBeacon, so a repeated id in the stream collapses to one
    /// entry.
    /// </summary>
    protected override void deserializeBeacons( BinaryReader reader, byte version )
    {
      RegionSendAlarm = reader.ReadBoolean();
      RegionMode = (BeaconControlMode) reader.ReadByte();
      BeaconsControlAll = reader.ReadBoolean();
      SelectedBeacons.Clear();
      int selectedBeaconsCount = reader.ReadInt32();
      for ( int i = 0; i < selectedBeaconsCount; ++i )
      {
        AddBeacon( reader.ReadInt32() );
      }
      RegionChangeNotification = new PolicyNotification( reader );
    }

    #endregion
  }
}
