using System.IO;

namespace GALVETIX.Map.Objects
{
    /// <summary>
    /// One geocoding hit: a place name with its position. Sent by the server in reply to an address
    /// search (name, latitude, longitude) and returned by the web console to the browser.
    /// </summary>
    public class Place
    {
        public Place()
        {
        }

        public Place(BinaryReader reader)
        {
            Name = reader.ReadString();
            Latitude = reader.ReadDouble();
            Longitude = reader.ReadDouble();
        }

        public string Name { get; set; } = string.Empty;

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name ?? string.Empty);
            writer.Write(Latitude);
            writer.Write(Longitude);
        }
    }
}
