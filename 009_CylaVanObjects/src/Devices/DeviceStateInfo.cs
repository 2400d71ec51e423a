using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.DeviceWorkflow;
using BelneLin.Common;

namespace CylaVan.Objects.Devices
{
  /// <summary>
  /// The state part of a device (flags and statuses) sent when it changes.
  /// </summary>
  public class DeviceStateInfo : ISerializableObject
  {
    public DeviceStateInfo(Device device)
    {
      DeviceId = device.ID;
      State = device.DeviceState;
      Statuses = device.GetStatuses();
    }

    public DeviceStateInfo(BinaryReader reader) { Deserialize(reader); }

    public int DeviceId { get; private set; }

    public DeviceState State { get; private set; }

    public List<DeviceStatus> Statuses { get; private set; } = new List<DeviceStatus>();

    public void Apply(Device device)
    {
      device.DeviceState = State;
      lock (device.Statuses)
      {
        device.Statuses.Clear();
        device.Statuses.AddRange(Statuses);
      }
    }

    /// <summary>True when the device already holds this state.</summary>
    public bool Equals(Device device) => device.DeviceState == State && device.GetStatuses().SequenceEqual(Statuses);

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(DeviceId);
      writer.Write((int)State);
      writer.Write(Statuses.Count);
      foreach (var status in Statuses) status.Serialize(writer);
    }

    public void Deserialize(BinaryReader reader)
    {
      DeviceId = reader.ReadInt32();
      State = (DeviceState)reader.ReadInt32();
      Statuses = new List<DeviceStatus>();
      for (int i = reader.ReadInt32(); i > 0; i--) Statuses.Add(new DeviceStatus(reader));
    }
  }
}
