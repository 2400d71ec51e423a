using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects.Location;
using CylaVan.Objects.Map;
using CylaVan.Objects.Profiles.MobileClientProfiles;
using CylaVan.Objects.Telemetry;
using GALVETIX.Lock;
using GALVETIX.Time;
using BelneLin.Common;

namespace CylaVan.Objects.Devices
{
  /// <summary>
  /// A radio or terminal: its identity, state flags, last position, telemetry, the talk groups it
  /// belongs to and the workflow statuses that are set on it.
  /// </summary>
  public class Device : ObjectBase
  {
    public Device() { }

    public Device(DeviceTypes deviceType, byte deviceSubType = 0)
    {
      DeviceType = deviceType;
      DeviceSubType = deviceSubType;
    }

    public Device(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.Device;

    public DeviceTypes DeviceType { get; set; }

    /// <summary>Mobile client type or Wave sub type, depending on DeviceType.</summary>
    public byte DeviceSubType { get; set; }

    public int RadioID { get; set; }

    public int MdcID { get; set; }

    public DeviceState DeviceState { get; set; }

    public GPSInfo GPSInfo { get; } = new GPSInfo(0);

    public TLMInfo TLMInfo { get; } = new TLMInfo();

    public List<DeviceStatus> Statuses { get; } = new List<DeviceStatus>();

    public int HomeGroupId { get; set; }

    public List<int> RadioGroups { get; } = new List<int>();

    public int RadioUserId { get; set; }

    public int MasterDeviceId { get; set; }

    public int SlaveDeviceId { get; set; }

    public Guid IconSetGuid { get; set; }

    public GPSType GPSType { get; set; }

    public TMSType TMSType { get; set; }

    public bool OptionboardLicensed { get; set; } = true;

    public bool IsExtern { get; set; }

    public bool IsBatteryLow { get; set; }

    /// <summary>Beacon the device was last detected in (0: none) and when.</summary>
    public int BeaconID { get; set; }

    public DateTimeEx LastBeaconDetection { get; set; } = DateTimeEx.MinValue;

    public int GpsProfileId { get; set; }

    public int MobileClientProfileId { get; set; }

    public virtual GPSProfile GpsProfile
    {
      get => CollectionProvider?.GpsProfiles.FindById(GpsProfileId);
      set => GpsProfileId = value != null ? value.ID : 0;
    }

    public virtual MobileClientProfile MobileClientProfile
    {
      get => CollectionProvider?.MobileClientProfiles.FindById(MobileClientProfileId, (MobileClientTypes)(int)DeviceSubType);
      set => MobileClientProfileId = value != null ? value.ID : 0;
    }

    public GpsPriority GpsPriority => GpsProfile?.GpsPriority ?? default(GpsPriority);

    public bool IsActive => (DeviceState & DeviceState.Active) != 0;

    public bool IsKilled => (DeviceState & DeviceState.Killed) != 0;

    public bool IsLocked => (DeviceState & DeviceState.Locked) != 0;

    public bool IsNotDisturb => (DeviceState & DeviceState.DoNotDisturb) != 0;

    public bool HasGPS => GPSType != GPSType.NoGPS;

    public bool HasTMS => TMSType != TMSType.NoTMS;

    public bool IsInBeacon => BeaconID != 0;

    public bool IsSlave => MasterDeviceId != 0;

    public bool IsMaster => SlaveDeviceId != 0;

    public Device MasterDevice => IsSlave ? CollectionProvider?.Devices.FindById(MasterDeviceId) : null;

    public Device SlaveDevice => IsMaster ? CollectionProvider?.TeltonikaSlaveDevices.FindById(SlaveDeviceId) : null;

    /// <summary>True while a significant alarm status is set on the device.</summary>
    public bool IsAlarm => GetStatuses().Exists(s => s.IsSignificantAlarm);

    /// <summary>The highest severity among the statuses set on the device.</summary>
    public SeverityLevel StatusSeverity
    {
      get
      {
        var statuses = GetStatuses();
        return statuses.Count == 0 ? default(SeverityLevel) : statuses.Max(s => s.Severity);
      }
    }

    /// <summary>Presence as shown on screen: offline, in a beacon, with or without a position.</summary>
    public UIDeviceState State
    {
      get
      {
        if (!IsActive) return UIDeviceState.Offline;
        if (IsInBeacon) return UIDeviceState.OnlineBeaconDetected;
        return HasGPS && !GPSInfo.IsEmpty ? UIDeviceState.OnlineGps : UIDeviceState.OnlineNoGps;
      }
    }

    public List<DeviceStatus> GetStatuses()
    {
      lock (Statuses) return new List<DeviceStatus>(Statuses);
    }

    public bool IsInRadioGroup(int groupId) => HomeGroupId == groupId || RadioGroups.Contains(groupId);

    /// <summary>
    /// Devices of one kind share one workflow command list; the key names that kind.
    /// </summary>
    public string GetWorkflowKey() => $"{(int)DeviceType}.{DeviceSubType}";

    public override void Serialize(BinaryWriter writer)
    {
      using (LockManager.Lock(this))
      {
        base.Serialize(writer);
        writer.Write((int)DeviceType);
        writer.Write(DeviceSubType);
        writer.Write(RadioID);
        writer.Write(MdcID);
        writer.Write((int)DeviceState);
        writer.Write(HomeGroupId);
        writer.Write(RadioGroups.Count);
        foreach (var id in RadioGroups) writer.Write(id);
        writer.Write(RadioUserId);
        writer.Write(MasterDeviceId);
        writer.Write(SlaveDeviceId);
        writer.Write(IconSetGuid.ToByteArray());
        writer.Write((int)GPSType);
        writer.Write((int)TMSType);
        writer.Write(OptionboardLicensed);
        writer.Write(IsExtern);
        writer.Write(IsBatteryLow);
        writer.Write(BeaconID);
        writer.Write(LastBeaconDetection);
        writer.Write(GpsProfileId);
        writer.Write(MobileClientProfileId);
        GPSInfo.Serialize(writer);
        TLMInfo.Serialize(writer);
        var statuses = GetStatuses();
        writer.Write(statuses.Count);
        foreach (var status in statuses) status.Serialize(writer);
      }
    }

    public override void Deserialize(BinaryReader reader)
    {
      using (LockManager.Lock(this))
      {
        base.Deserialize(reader);
        DeviceType = (DeviceTypes)reader.ReadInt32();
        DeviceSubType = reader.ReadByte();
        RadioID = reader.ReadInt32();
        MdcID = reader.ReadInt32();
        DeviceState = (DeviceState)reader.ReadInt32();
        HomeGroupId = reader.ReadInt32();
        RadioGroups.Clear();
        for (int i = reader.ReadInt32(); i > 0; i--) RadioGroups.Add(reader.ReadInt32());
        RadioUserId = reader.ReadInt32();
        MasterDeviceId = reader.ReadInt32();
        SlaveDeviceId = reader.ReadInt32();
        IconSetGuid = new Guid(reader.ReadBytes(16));
        GPSType = (GPSType)reader.ReadInt32();
        TMSType = (TMSType)reader.ReadInt32();
        OptionboardLicensed = reader.ReadBoolean();
        IsExtern = reader.ReadBoolean();
        IsBatteryLow = reader.ReadBoolean();
        BeaconID = reader.ReadInt32();
        LastBeaconDetection = reader.ReadDateTimeEx();
        GpsProfileId = reader.ReadInt32();
        MobileClientProfileId = reader.ReadInt32();
        GPSInfo.Deserialize(reader);
        TLMInfo.Deserialize(reader);
        lock (Statuses)
        {
          Statuses.Clear();
          for (int i = reader.ReadInt32(); i > 0; i--) Statuses.Add(new DeviceStatus(reader));
        }
      }
    }
  }
}
