using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using GALVETIX.Lock;
using GALVETIX.Map.Objects;
using BelneLin;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.Map
{
  /// <summary>
  /// A route zone: a polyline with a corridor RangeLimit metres wide around it.
  /// </summary>
  public class MapWay : RestrictedMapObject
  {
    private MapRegionBoundingBox m_bounds = new MapRegionBoundingBox();

    public MapWay() { }

    public MapWay(int id) : base(id) { }

    public MapWay(BinaryReader reader) { Deserialize(reader); }

    public MapWay(DbDataReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.MapWay;

    public List<MapPoint> Points { get; set; } = new List<MapPoint>();

    /// <summary>Full width of the corridor in metres.</summary>
    public double RangeLimit { get; set; }

    public override MapRegionBoundingBox Bounds => m_bounds;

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
      writer.Write(RangeLimit);
      writer.Write(Points.Count);
      foreach (var point in Points) point.Serialize(writer);
    }

    private void deserializeData(BinaryReader reader)
    {
      RangeLimit = reader.ReadDouble();
      var points = new List<MapPoint>();
      for (int i = reader.ReadInt32(); i > 0; i--) points.Add(new MapPoint(reader));
      Points = points;
      RecalculateBounds();
    }

    /// <summary>
    /// The box of the points widened on every side by half the corridor width.
    /// </summary>
    public override void RecalculateBounds()
    {
      double minLat = double.MaxValue, minLon = double.MaxValue, maxLat = double.MinValue, maxLon = double.MinValue;
      foreach (var point in Points)
      {
        minLat = Math.Min(minLat, point.Latitude);
        maxLat = Math.Max(maxLat, point.Latitude);
        minLon = Math.Min(minLon, point.Longitude);
        maxLon = Math.Max(maxLon, point.Longitude);
      }
      if (Points.Count > 0)
      {
        double dLat = GPSUtils.MetersToDegreesLat(minLat, RangeLimit / 2);
        double dLon = Math.Max(GPSUtils.MetersToDegreesLon(minLat, RangeLimit / 2), GPSUtils.MetersToDegreesLon(maxLat, RangeLimit / 2));
        minLat -= dLat; maxLat += dLat; minLon -= dLon; maxLon += dLon;
      }
      m_bounds = new MapRegionBoundingBox(minLat, minLon, maxLat, maxLon);
    }
  }
}
