using System;
using System.IO;

namespace GALVETIX.Map.Objects
{
    /// <summary>
    /// A latitude/longitude point in degrees (zones, paths, rulers, policy positions of 009). Its
    /// binary form is latitude then longitude, two doubles.
    /// </summary>
    [Serializable]
    public class MapPoint
    {
        public MapPoint()
        {
        }

        public MapPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public MapPoint(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Latitude);
            writer.Write(Longitude);
        }

        public void Deserialize(BinaryReader reader)
        {
            Latitude = reader.ReadDouble();
            Longitude = reader.ReadDouble();
        }
    }
}
