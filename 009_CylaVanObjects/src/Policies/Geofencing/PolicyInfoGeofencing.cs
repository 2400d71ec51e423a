/*
 * Keeps per-policy runtime state for geofencing checks: flags for alarms already raised, the last
 * beacon readings, nearby devices, device-region membership and the current idle period. Serialize
 * and Deserialize round-trip only the speed and idle flags and the three dictionaries, in a fixed
 * order; the other flags and Idle live in memory only. Update copies the same subset from another
 * instance between BeginUpdate and EndUpdate. Reset clears the GPS-region, beacon, device and
 * auto-reset flags.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.Geofencing
{
  public class PolicyInfoGeofencing : PolicyInfoBase
  {
    private bool m_maxSpeedNotified;
    private bool m_minSpeedNotified;
    private bool m_idleNotified;
    private bool m_beaconRegionNotified;
    private bool m_deviceNotified;
    private bool m_firstDeviceTest = true;
    private bool m_lockAutoReset;

    /// <summary>
    /// Maps an id to a list of ids. Both list dictionaries use one stream layout: the entry count,
    /// then for each entry the key, the list count and the items.
    /// </summary>
    private Dictionary<int, List<int>> m_nearesetDevices = new Dictionary<int, List<int>>();

    private Dictionary<int, List<int>> m_inDeviceRegions = new Dictionary<int, List<int>>();

    private Dictionary<int, int> m_prevBeacons = new Dictionary<int, int>();

    private IdleInfo m_idle;

    public PolicyInfoGeofencing( int policyId ) : base( policyId )
    {
    }

    /// <summary>
    /// The order is base data, the three speed and idle flags, the beacon pairs, then
    /// NearestDevices and InDeviceRegions; Deserialize must read in exactly this order.
    /// </summary>
    public override void Serialize( BinaryWriter writer )
    {
      base.Serialize( writer );
      writer.Write( m_maxSpeedNotified );
      writer.Write( m_minSpeedNotified );
      writer.Write( m_idleNotified );
      writer.Write( m_prevBeacons.Count );
      foreach ( KeyValuePair<int, int> pair in m_prevBeacons )
      {
        writer.Write( pair.Key );
        writer.Write( pair.Value );
      }
      writer.Write( m_nearesetDevices.Count );
      foreach ( KeyValuePair<int, List<int>> pair in m_nearesetDevices )
      {
        writer.Write( pair.Key );
        writer.Write( pair.Value.Count );
        foreach ( int innerId in pair.Value )
        {
          writer.Write( innerId );
        }
      }
      writer.Write( m_inDeviceRegions.Count );
      foreach ( KeyValuePair<int, List<int>> pair in m_inDeviceRegions )
      {
        writer.Write( pair.Key );
        writer.Write( pair.Value.Count );
        foreach ( int innerId in pair.Value )
        {
          writer.Write( innerId );
        }
      }
    }

    public override void Deserialize( BinaryReader reader )
    {
      base.Deserialize( reader );
      m_maxSpeedNotified = reader.ReadBoolean();
      m_minSpeedNotified = reader.ReadBoolean();
      m_idleNotified = reader.ReadBoolean();
      m_prevBeacons.Clear();
      int length = reader.ReadInt32();
      for ( int i = 0; i < length; ++i )
      {
        int key = reader.ReadInt32();
        int value = reader.ReadInt32();
        // Indexer assignment means a repeated key keeps its last value instead of throwing.
        m_prevBeacons[ key ] = value;
      }
      m_nearesetDevices.Clear();
      length = reader.ReadInt32();
      for ( int i = 0; i < length; ++i )
      {
        int deviceId = reader.ReadInt32();
        int regionsCount = reader.ReadInt32();
        // A list is only created when its first item is read, so a device written with a zero
        // count is not restored as a key. For example, {4: []} comes back as an empty dictionary.
        for ( int j = 0; j < regionsCount; ++j )
        {
          if ( !m_nearesetDevices.ContainsKey( deviceId ) )
          {
            m_nearesetDevices.Add( deviceId, new List<int>() );
          }
          m_nearesetDevices[ deviceId ].Add( reader.ReadInt32() );
        }
      }
      m_inDeviceRegions.Clear();
      length = reader.ReadInt32();
      for ( int i = 0; i < length; ++i )
      {
        int key = reader.ReadInt32();
        int regionsCount = reader.ReadInt32();
        for ( int j = 0; j < regionsCount; ++j )
        {
          if ( !m_inDeviceRegions.ContainsKey( key ) )
          {
            m_inDeviceRegions.Add( key, new List<int>() );
          }
          m_inDeviceRegions[ key ].Add( reader.ReadInt32() );
        }
      }
    }

    /// <summary>
    /// A source of another type only updates the base state. Lists are copied into new instances,
    /// so later changes to the source's lists do not reach this object.
    /// </summary>
    public override void Update( PolicyInfoBase obj )
    {
      BeginUpdate();
      try
      {
        base.Update( obj );
        if ( obj is PolicyInfoGeofencing )
        {
          var policyInfo = obj as PolicyInfoGeofencing;
          m_maxSpeedNotified = policyInfo.m_maxSpeedNotified;
          m_minSpeedNotified = policyInfo.m_minSpeedNotified;
          m_idleNotified = policyInfo.m_idleNotified;
          // The dictionary is cleared before copying, so afterwards it holds exactly the source's
          // pairs.
          m_prevBeacons.Clear();
          foreach ( KeyValuePair<int, int> pair in policyInfo.m_prevBeacons )
          {
            m_prevBeacons[ pair.Key ] = pair.Value;
          }
          m_nearesetDevices.Clear();
          foreach ( KeyValuePair<int, List<int>> pair in policyInfo.m_nearesetDevices )
          {
            m_nearesetDevices.Add( pair.Key, new List<int>() );
            m_nearesetDevices[ pair.Key ].AddRange( policyInfo.m_nearesetDevices[ pair.Key ] );
          }
          m_inDeviceRegions.Clear();
          foreach ( KeyValuePair<int, List<int>> pair in policyInfo.m_inDeviceRegions )
          {
            m_inDeviceRegions.Add( pair.Key, new List<int>() );
            m_inDeviceRegions[ pair.Key ].AddRange( policyInfo.m_inDeviceRegions[ pair.Key ] );
          }
        }
      }
      finally
      {
        EndUpdate();
      }
    }

    /// <summary>
    /// The speed and idle flags, FirstDeviceTest, the dictionaries and Idle are left untouched.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      GpsRegionNotified = false;
      BeaconRegionNotified = false;
      DeviceNotified = false;
      m_lockAutoReset = false;
    }

    #region Properties

    public bool MaxSpeedNotified
    {
      get { return m_maxSpeedNotified; }
      set { m_maxSpeedNotified = value; }
    }

    public bool MinSpeedNotified
    {
      get { return m_minSpeedNotified; }
      set { m_minSpeedNotified = value; }
    }

    public bool IdleNotified
    {
      get { return m_idleNotified; }
      set { m_idleNotified = value; }
    }

    public bool GpsRegionNotified { get; set; }

    public bool BeaconRegionNotified
    {
      get { return m_beaconRegionNotified; }
      set { m_beaconRegionNotified = value; }
    }

    public bool DeviceNotified
    {
      get { return m_deviceNotified; }
      set { m_deviceNotified = value; }
    }

    /// <summary>
    /// Starts true on a new instance; it is not serialized, copied by Update or cleared by Reset.
    /// </summary>
    public bool FirstDeviceTest
    {
      get { return m_firstDeviceTest; }
      set { m_firstDeviceTest = value; }
    }

    public bool LockAutoReset
    {
      get { return m_lockAutoReset; }
      set { m_lockAutoReset = value; }
    }

    /// <summary>
    /// The setter replaces the dictionary object itself, and Serialize and Update then work on
    /// whichever instance is set.
    /// </summary>
    public Dictionary<int, List<int>> NearestDevices
    {
      get { return m_nearesetDevices; }
      set { m_nearesetDevices = value; }
    }

    public Dictionary<int, List<int>> InDeviceRegions
    {
      get { return m_inDeviceRegions; }
      set { m_inDeviceRegions = value; }
    }

    public Dictionary<int, int> PrevBeacons
    {
      get { return m_prevBeacons; }
      set { m_prevBeacons = value; }
    }

    /// <summary>
    /// Null until assigned, and not serialized.
    /// </summary>
    public IdleInfo Idle
    {
      get { return m_idle; }
      set { m_idle = value; }
    }

    #endregion
  }
}
