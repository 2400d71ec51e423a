/*
 * Pairs a custom field id with a priority and converts it to and from a binary stream, as two
 * Int32s with the id first, and an XML element named field with id and prior attributes.
 */
using System.IO;
using System.Xml.Linq;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.CustomFields
{
    public class FieldPriorityPair : ISerializableObject
    {
        public int FieldId { get; set; }

        public int Priority { get; set; }

        public FieldPriorityPair()
        {
        }

        public FieldPriorityPair(int fieldId, int priority)
        {
            FieldId = fieldId;
            Priority = priority;
        }

        public FieldPriorityPair(XElement element)
        {
            DeserializeXml(element);
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(FieldId);
            writer.Write(Priority);
        }

        public void Deserialize(BinaryReader reader)
        {
            FieldId = reader.ReadInt32();
            Priority = reader.ReadInt32();
        }

        public XElement SerializeToXml()
        {
            var element = new XElement("field");
            element.Add(new XAttribute("id", FieldId));
            element.Add(new XAttribute("prior", Priority));

            return element;
        }

        public void DeserializeXml(XElement element)
        {
            // A missing attribute falls back to "0" and so parses as 0; a present but non-numeric
            // attribute makes int.Parse throw FormatException.
            FieldId = int.Parse(element.Attribute("id")?.Value ?? "0");
            Priority = int.Parse(element.Attribute("prior")?.Value ?? "0");
        }

    }
}
