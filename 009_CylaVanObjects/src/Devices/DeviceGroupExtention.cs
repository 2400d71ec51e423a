using System;
using System.IO;

namespace CylaVan.Objects.Devices
{
  /// <summary>
  /// A talk group addressed on a given radio system (used when a message goes to a group).
  /// </summary>
  public class DeviceGroupExtention
  {
    public DeviceGroupExtention(int groupId) { GroupId = groupId; }

    public DeviceGroupExtention(BinaryReader reader)
    {
      GroupId = reader.ReadInt32();
      SystemId = new Guid(reader.ReadBytes(16));
    }

    public int GroupId { get; set; }

    public Guid SystemId { get; set; }

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(GroupId);
      writer.Write(SystemId.ToByteArray());
    }
  }

  /// <summary>
  /// The radio a cross-patch station calls through.
  /// </summary>
  public class RadioContactInfo
  {
    public RadioContactInfo(int deviceId, string name)
    {
      DeviceId = deviceId;
      Name = name ?? string.Empty;
    }

    public RadioContactInfo(BinaryReader reader)
    {
      DeviceId = reader.ReadInt32();
      Name = reader.ReadString();
    }

    public int DeviceId { get; }

    public string Name { get; }

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(DeviceId);
      writer.Write(Name);
    }
  }
}
