/*
 * Describes a device-centred geofencing rule: a circle of Radius (default 100) drawn in Color,
 * alarm and notification settings for region changes, and two selections, device regions and plain
 * regions. Each selection is a ControlAll flag plus a SortedSet, and a check passes when the flag
 * is set or the id is in the set. Set changes are taken under LockManager on this instance. Device
 * selection is kept by the base class; this class reports every device as processing but exposes
 * the base check separately. Persistence splits into a custom-data section (radius and colour) and
 * a regions section, each read according to the version byte.
 */
using GALVETIX.Lock;
using BelneLin.Helpers;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace CylaVan.Objects.Policies.Geofencing
{
  public class DeviceGeofencingRule : GeofencingRuleBase
  {
    private double m_radius = 100;

    private Color m_color = Color.Blue;

    private bool m_regionSendAlarm = true;

    private DeviceControlMode m_regionMode = DeviceControlMode.NoEnterAll;

    private PolicyNotification m_regionChangeNotification = new PolicyNotification();

    private bool m_devicesRegionsControlAll = true;

    private SortedSet<int> m_selectedDevicesRegions = new SortedSet<int>();

    private bool m_regionControlAll = true;

    private SortedSet<int> m_selectedRegions = new SortedSet<int>();

    #region Constructors

    public DeviceGeofencingRule()
    {
    }

    public DeviceGeofencingRule( BinaryReader reader ) : base( reader )
    {
    }

    #endregion

    #region Properties

    public override RuleType GeofencingType => RuleType.Device;

    public double Radius
    {
      get => m_radius;
      set => m_radius = value;
    }

    public Color Color
    {
      get => m_color;
      set => m_color = value;
    }

    public bool RegionSendAlarm
    {
      get => m_regionSendAlarm;
      set => m_regionSendAlarm = value;
    }

    public DeviceControlMode RegionMode
    {
      get => m_regionMode;
      set => m_regionMode = value;
    }

    public PolicyNotification RegionChangeNotification
    {
      get => m_regionChangeNotification;
      set => m_regionChangeNotification = value;
    }

    #region Device regions

    public bool DevicesRegionsControlAll
    {
      get => m_devicesRegionsControlAll;
      set => m_devicesRegionsControlAll = value;
    }

    public SortedSet<int> SelectedDevicesRegions
    {
      get => m_selectedDevicesRegions;
      set => m_selectedDevicesRegions = value;
    }

    /// <summary>
    /// With DevicesRegionsControlAll false and the set {2, 4}, id 4 returns true and id 3 false.
    /// With the flag true, every id returns true.
    /// </summary>
    public bool IsDeviceRegion( int deviceRegionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return m_devicesRegionsControlAll || m_selectedDevicesRegions.Contains( deviceRegionId );
    }

    public void ClearDeviceRegions()
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        m_selectedDevicesRegions.Clear();
    }

    /// <summary>
    /// SortedSet.Add already ignores duplicates; the Contains check makes the call a no-op for an
    /// existing id.
    /// </summary>
    public void AddDeviceRegion( int deviceRegionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( !m_selectedDevicesRegions.Contains( deviceRegionId ) )
        {
          m_selectedDevicesRegions.Add( deviceRegionId );
        }
      }
    }

    public void RemoveDeviceRegion( int deviceRegionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( m_selectedDevicesRegions.Contains( deviceRegionId ) )
        {
          m_selectedDevicesRegions.Remove( deviceRegionId );
        }
      }
    }

    #endregion

    #region Active devices

    public override bool IsDeviceProcessing( int deviceId )
    {
      // Добавляем все устройства, но обрабатываем их по отдельности. 
      // В ComboRuleService.GetActiveDevices отбираются только активные.
      return true;
    }

    /// <summary>
    /// Returns the base class's selected devices unchanged; no active-state filtering happens in
    /// this method.
    /// </summary>
    public List<int> GetSelectedActiveDevices()
    {
      return GetSelectedDevices();
    }

    /// <summary>
    /// Calls the base implementation directly, so the real device selection can still be checked
    /// even though the override above always returns true.
    /// </summary>
    public bool IsActiveDeviceProcessing( int deviceId )
    {
      return base.IsDeviceProcessing( deviceId );
    }

    /// <summary>
    /// Clears the same base device selection that GetSelectedActiveDevices and
    /// IsActiveDeviceProcessing read.
    /// </summary>
    public void ClearActiveDevices()
    {
      ClearDevices();
    }

    #endregion

    #region Regions

    /// <summary>
    /// Defaults to false and is only restored from streams with a version above 15.
    /// </summary>
    public bool ControlOnlyInRegions { get; set; } = false;

    public bool RegionControlAll
    {
      get => m_regionControlAll;
      set => m_regionControlAll = value;
    }

    public SortedSet<int> SelectedRegions
    {
      get => m_selectedRegions;
      set => m_selectedRegions = value;
    }

    public bool IsRegionProcessing( int regionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return m_regionControlAll || m_selectedRegions.Contains( regionId );
    }

    public void ClearRegions()
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        m_selectedRegions.Clear();
    }

    public void AddRegion( int regionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( !m_selectedRegions.Contains( regionId ) )
        {
          m_selectedRegions.Add( regionId );
        }
      }
    }

    public void RemoveRegion( int regionId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        if ( m_selectedRegions.Contains( regionId ) )
        {
          m_selectedRegions.Remove( regionId );
        }
      }
    }

    #endregion

    #endregion

    #region Serialization

    /// <summary>
    /// The colour is stored as a 32-bit ARGB value so that deserializeCustomData can rebuild it
    /// with Color.FromArgb.
    /// </summary>
    protected override void serializeCustomData( BinaryWriter writer )
    {
      writer.Write( m_radius );
      writer.Write( m_color.ToArgb() );
    }

    /// <summary>
    /// From version 19 the radius is a double. Older streams stored it as an unsigned 16-bit value,
    /// so those radii are whole numbers from 0 to 65535; for example, 250 is read back as 250.0.
    /// </summary>
    protected override void deserializeCustomData( BinaryReader reader, byte version )
    {
      if ( version >= 19 )
      {
        m_radius = reader.ReadDouble();
      }
      else
      {
        m_radius = reader.ReadUInt16();
      }
      m_color = Color.FromArgb( reader.ReadInt32() );
    }

    protected override void serializeRegions( BinaryWriter writer )
    {
      writer.Write( m_regionSendAlarm );
      writer.Write( (byte) m_regionMode );
      m_regionChangeNotification.Serialize( writer );
      writer.Write( m_devicesRegionsControlAll );
      writer.Write( m_selectedDevicesRegions.Count );
      foreach ( var region in m_selectedDevicesRegions )
      {
        writer.Write( region );
      }

      writer.Write( ControlOnlyInRegions );
      writer.Write( RegionControlAll );
      m_selectedRegions.Serialize( writer );
    }

    /// <summary>
    /// Reads in serializeRegions order, with later fields gated by version. Up to 7, reading stops
    /// after the notification and the default device-region selection is kept. Up to 15,
    /// ControlOnlyInRegions and the region selection also keep their defaults.
    /// </summary>
    protected override void deserializeRegions( BinaryReader reader, byte version )
    {
      m_regionSendAlarm = reader.ReadBoolean();
      m_regionMode = (DeviceControlMode) reader.ReadByte();
      m_regionChangeNotification = new PolicyNotification( reader );
      if ( version > 7 )
      {
        m_devicesRegionsControlAll = reader.ReadBoolean();
        m_selectedDevicesRegions.Deserialize( reader );
      }
      if ( version > 15 )
      {
        ControlOnlyInRegions = reader.ReadBoolean();
        RegionControlAll = reader.ReadBoolean();
        m_selectedRegions.Deserialize( reader );
      }
    }

    #endregion
  }
}
