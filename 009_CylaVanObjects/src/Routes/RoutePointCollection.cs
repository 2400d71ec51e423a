/*
 * A list of route points with binary and XML forms for the whole list. The binary form writes a
 * version byte and a 16-bit point count before the points, and the XML form writes one Point child
 * per point. Both Deserialize methods clear the list first, so loading replaces the contents
 * instead of appending.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace CylaVan.Objects.Routes
{
	public class RoutePointCollection: List<RoutePoint>
	{
		private byte C_VERSION = 3;

		public void Serialize(BinaryWriter writer, bool isTemplateRoute)
		{
			writer.Write(C_VERSION);
			writer.Write((ushort)(Count));

			foreach (RoutePoint point in this)
			{
				point.Serialize(writer, isTemplateRoute);
			}
		}
		public void Deserialize(BinaryReader reader, Route route)
		{
			// The version byte is read first and handed to each point's Deserialize.
			byte version = reader.ReadByte();

			int pc = (int)reader.ReadUInt16();

			Clear();
			for (int i = 0; i < pc; i++)
			{
				RoutePoint point = new RoutePoint();
				point.Deserialize(reader, route, version);
				this.Add(point);
			}
		}

		public void Serialize(XmlElement node, Route route)
		{
			foreach (RoutePoint point in this)
			{
				XmlElement pointNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Point");
				point.Serialize(pointNode, route);
			}
		}
		public void Deserialize(XmlElement node, Route route)
		{
			Clear();

			XmlNodeList list = node.SelectNodes("Point");
			foreach (XmlNode pn in list)
			{
				// Only element nodes are turned into points.
				if (pn is XmlElement)
				{
					RoutePoint point = new RoutePoint();
					point.Deserialize((XmlElement)pn, route);
					this.Add(point);
				}
			}
		}
	}
}
