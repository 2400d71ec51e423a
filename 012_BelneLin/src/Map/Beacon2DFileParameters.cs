/*
 * Reads a map's tile and size settings from an XML file once, in the constructor, into read-only
 * properties. Each child element of the root is optional and falls back to a fixed default when it
 * is absent.
 */
using System;
using System.Xml;

namespace BelneLin.Map
{
    public class Beacon2DFileParameters
    {
        public int TileSize { get; }
        public int MaxZoom { get; }
        public Guid MapGuid { get; }
        public int Width { get; }
        public int Height { get; }
        public int Version { get; }

        public Beacon2DFileParameters(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, the loader does not fetch external resources, such as DTDs,
            // that the file refers to.
            doc.XmlResolver = null;
            doc.Load(filename);

            // A missing element yields the default, but text that is present and not an integer
            // makes int.Parse throw, so the constructor fails.
            TileSize = int.Parse(doc.DocumentElement?.SelectSingleNode("TileSize")?.InnerText ?? "256");
            MaxZoom = int.Parse(doc.DocumentElement?.SelectSingleNode("MapZoom")?.InnerText ?? "1");
            MapGuid = new Guid(doc.DocumentElement?.SelectSingleNode("MapGuid")?.InnerText ?? Guid.Empty.ToString());
            Width = int.Parse(doc.DocumentElement?.SelectSingleNode("MapWidth")?.InnerText ?? "0");
            Height = int.Parse(doc.DocumentElement?.SelectSingleNode("MapHeight")?.InnerText ?? "0");
            // Version comes from an attribute on the root rather than a child element; when the
            // attribute is absent the value is 2.
            Version = int.Parse(doc.DocumentElement?.GetAttributeNode("version")?.Value ?? "2");
        }
    }
}
