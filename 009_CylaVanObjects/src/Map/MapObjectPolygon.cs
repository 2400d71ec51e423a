using System;
using System.Data.Common;
using System.IO;
using CylaVan.Objects.Images;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.Map
{
  /// <summary>
  /// An icon placed on the map at one position (a house, a fire station, a camera ...).
  /// </summary>
  public class MapObjectPolygon : BaseGpsMapObject
  {
    public MapObjectPolygon() { }

    public MapObjectPolygon(int id) : base(id) { }

    public MapObjectPolygon(BinaryReader reader) { Deserialize(reader); }

    public MapObjectPolygon(DbDataReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.MapObjectPolygon;

    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public Guid IconSetGuid { get; set; }

    public MapObjectImageInfo ImageType { get; set; }

    public bool IsAlarm { get; set; }

    public override void Serialize(BinaryWriter writer)
    {
      using (LockManager.Lock(this))
      {
        base.Serialize(writer);
        serializeData(writer);
      }
    }

    public override void Deserialize(BinaryReader reader)
    {
      using (LockManager.Lock(this))
      {
        base.Deserialize(reader);
        deserializeData(reader);
      }
    }

    public override void Serialize(TrboCommand cmd)
    {
      using (LockManager.Lock(this))
      {
        base.Serialize(cmd);
        using (var ms = new MemoryStream())
        {
          serializeData(new BinaryWriter(ms));
          cmd.AddParameter("data", ms.ToArray());
        }
      }
    }

    public override void Deserialize(DbDataReader reader)
    {
      using (LockManager.Lock(this))
      {
        base.Deserialize(reader);
        int ordinal = reader.GetOrdinal("data");
        if (!reader.IsDBNull(ordinal))
          deserializeData(new BinaryReader(new MemoryStream((byte[])reader[ordinal])));
      }
    }

    private void serializeData(BinaryWriter writer)
    {
      writer.Write(Latitude);
      writer.Write(Longitude);
      writer.Write(IconSetGuid.ToByteArray());
      writer.Write((int)ImageType);
      writer.Write(IsAlarm);
    }

    private void deserializeData(BinaryReader reader)
    {
      Latitude = reader.ReadDouble();
      Longitude = reader.ReadDouble();
      IconSetGuid = new Guid(reader.ReadBytes(16));
      ImageType = (MapObjectImageInfo)reader.ReadInt32();
      IsAlarm = reader.ReadBoolean();
    }
  }
}
