using System.IO;
using System.Xml;

namespace CylaVan.Objects.Routes
{
    /// <summary>
    /// How a route is served: in which order its points are visited and how their times count.
    /// </summary>
    public class RouteOptions
    {
        public RouteServeModes ServeMode { get; set; }

        public RoutePointTimeModes PointTimeMode { get; set; }

        public void Serialize(BinaryWriter writer, Route route)
        {
            writer.Write((byte)ServeMode);
            writer.Write((byte)PointTimeMode);
        }

        public void Deserialize(BinaryReader reader, Route route)
        {
            ServeMode = (RouteServeModes)reader.ReadByte();
            PointTimeMode = (RoutePointTimeModes)reader.ReadByte();
        }

        public void Serialize(XmlElement node, Route route)
        {
            node.SetAttribute("ServeMode", ServeMode.ToString());
            node.SetAttribute("PointTimeMode", PointTimeMode.ToString());
        }

        /// <summary>A missing attribute keeps the current value.</summary>
        public void Deserialize(XmlElement node, Route route)
        {
            if (System.Enum.TryParse(node.GetAttribute("ServeMode"), out RouteServeModes serveMode)) ServeMode = serveMode;
            if (System.Enum.TryParse(node.GetAttribute("PointTimeMode"), out RoutePointTimeModes timeMode)) PointTimeMode = timeMode;
        }
    }
}
