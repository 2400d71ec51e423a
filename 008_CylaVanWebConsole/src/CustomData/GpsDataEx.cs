/*
 * Adds a 64-bit record ID and a radio ID to the inherited GPS data, both serialized in the same
 * namespace.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
	[Serializable]
	[XmlType(Namespace = "http://ralrenex.com/")]
	public class GpsDataEx : GpsData
	{
		[XmlElement(Namespace = "http://ralrenex.com/")]
		public Int64 ID { get; set; }

		[XmlElement(Namespace = "http://ralrenex.com/")]
		public Int32 RadioID { get; set; }
	}
}
