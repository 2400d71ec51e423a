using System.Collections.Generic;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Devices
{
  /// <summary>
  /// A named selection of devices (or all of them).
  /// </summary>
  public class DeviceList : ObjectBase, IDeviceList
  {
    public DeviceList() { }

    public DeviceList(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.DeviceList;

    public bool AllDevices { get; set; }

    public List<int> DevicesIdList { get; set; } = new List<int>();

    protected override void serializeParameters(BinaryWriter writer)
    {
      writer.Write(AllDevices);
      writer.Write(DevicesIdList.Count);
      foreach (var id in DevicesIdList) writer.Write(id);
    }

    protected override void deserializeParameters(BinaryReader reader)
    {
      AllDevices = reader.ReadBoolean();
      DevicesIdList = new List<int>();
      for (int i = reader.ReadInt32(); i > 0; i--) DevicesIdList.Add(reader.ReadInt32());
    }
  }

  /// <summary>
  /// A list of devices a dispatcher is working with; the list with ID 0 is the drop list.
  /// </summary>
  public class DeviceActiveList : ObjectBase
  {
    public DeviceActiveList() { }

    public DeviceActiveList(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.DeviceActiveList;

    /// <summary>IDs of the devices in the list.</summary>
    public List<int> Items { get; } = new List<int>();

    protected override void serializeParameters(BinaryWriter writer)
    {
      writer.Write(Items.Count);
      foreach (var id in Items) writer.Write(id);
    }

    protected override void deserializeParameters(BinaryReader reader)
    {
      Items.Clear();
      for (int i = reader.ReadInt32(); i > 0; i--) Items.Add(reader.ReadInt32());
    }
  }

  public class DeviceListCollection : ObjectCollectionBase<DeviceList>
  {
  }

  public class DeviceActiveListCollection : ObjectCollectionBase<DeviceActiveList>
  {
    /// <summary>The drop list (ID 0); it is kept apart from the loaded lists.</summary>
    public DeviceActiveList DropList { get; } = new DeviceActiveList();
  }
}
