using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Authorization
{
  /// <summary>
  /// A person who signs on to radios; a device names its current radio user by RadioUserId.
  /// </summary>
  public class RadioUser : ObjectBase
  {
    public RadioUser() { }

    public RadioUser(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.RadioUser;

    /// <summary>A radio user may sign on by a beacon carrying these major/minor ids.</summary>
    public bool AllowBeaconLogin { get; set; }

    public int BeaconMajorId { get; set; }

    public int BeaconMinorId { get; set; }

    protected override void serializeParameters(BinaryWriter writer)
    {
      writer.Write(AllowBeaconLogin);
      writer.Write(BeaconMajorId);
      writer.Write(BeaconMinorId);
    }

    protected override void deserializeParameters(BinaryReader reader)
    {
      AllowBeaconLogin = reader.ReadBoolean();
      BeaconMajorId = reader.ReadInt32();
      BeaconMinorId = reader.ReadInt32();
    }
  }

  public class RadioUserCollection : ObjectCollectionBase<RadioUser>
  {
  }
}
