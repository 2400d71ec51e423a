using System;
using System.IO;
using BelneLin.Common;
using GALVETIX.Time;

namespace CylaVan.Objects.Map
{
  /// <summary>
  /// A position fix of a device; an info with no date is empty.
  /// </summary>
  public class GPSInfo : ISerializableObjectExt
  {
    public GPSInfo() { }

    public GPSInfo(int deviceId) { DeviceID = deviceId; }

    public GPSInfo(int deviceId, DateTimeEx infoDate, double latitude, double longitude)
    {
      DeviceID = deviceId;
      InfoDate = infoDate;
      Latitude = latitude;
      Longitude = longitude;
    }

    public GPSInfo(BinaryReader reader) { Deserialize(reader); }

    public ObjectType ObjectType => ObjectType.GPSInfo;

    /// <summary>Number of the stored record (0 for a live fix).</summary>
    public int ID { get; set; }

    public int DeviceID { get; set; }

    public DateTimeEx InfoDate { get; set; } = DateTimeEx.MinValue;

    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public double Altitude { get; set; }

    /// <summary>Accuracy radius in metres.</summary>
    public double Radius { get; set; }

    public double Speed { get; set; }

    /// <summary>Heading in degrees.</summary>
    public int Direction { get; set; }

    /// <summary>How long the device stood at this position.</summary>
    public TimeSpan StopTime { get; set; }

    public bool IsEmpty => InfoDate == DateTimeEx.MinValue;

    public void Update(GPSInfo source)
    {
      InfoDate = source.InfoDate;
      Latitude = source.Latitude;
      Longitude = source.Longitude;
      Altitude = source.Altitude;
      Radius = source.Radius;
      Speed = source.Speed;
      Direction = source.Direction;
      StopTime = source.StopTime;
    }

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(ID);
      writer.Write(DeviceID);
      writer.Write(InfoDate);
      writer.Write(Latitude);
      writer.Write(Longitude);
      writer.Write(Altitude);
      writer.Write(Radius);
      writer.Write(Speed);
      writer.Write(Direction);
      writer.Write(StopTime.Ticks);
    }

    public void Deserialize(BinaryReader reader)
    {
      ID = reader.ReadInt32();
      DeviceID = reader.ReadInt32();
      InfoDate = reader.ReadDateTimeEx();
      Latitude = reader.ReadDouble();
      Longitude = reader.ReadDouble();
      Altitude = reader.ReadDouble();
      Radius = reader.ReadDouble();
      Speed = reader.ReadDouble();
      Direction = reader.ReadInt32();
      StopTime = new TimeSpan(reader.ReadInt64());
    }
  }
}
