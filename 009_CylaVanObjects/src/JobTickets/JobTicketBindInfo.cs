/*
 * Describes how a job-ticket template binds to tags: a top-level TagName plus a list of
 * BindFieldInfo entries. Each entry names a field kind, an optional field ID, its own tag name and
 * a list of tag-value to field-value pairs. Both levels can be copied with Update and stored
 * either in a compact binary form or as XML attributes and elements. Each outer method delegates
 * to the matching BindFieldInfo method for every entry. The binary readers must consume values in
 * exactly the order the writers emit them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using BelneLin.Common;

namespace CylaVan.Objects.JobTickets
{
    public class JobTicketBindInfo
    {        
        public string TagName { get; set; } = string.Empty;
        public List<BindFieldInfo> Fields { get; } = new List<BindFieldInfo>();

        public class BindFieldInfo
        {
            public BindFieldInfo(JobTicketBindInfo.BindFields field, int fieldId=0)
            {
                Field = field;
                FieldId = fieldId;
            }

            public BindFieldInfo(BinaryReader reader)
            {
                Deserialize(reader);
            }

            public BindFieldInfo(XmlElement node)
            {
                Deserialize(node);
            }

            public BindFields Field { get; private set; }

            public int FieldId { get; private set; }

            public string TagName { get; set; } = string.Empty;

            /// <summary>
            /// Each pair maps a tag value (Key) to a field value (Value), matching the TagValue and
            /// FieldValue attributes of the XML form.
            /// </summary>
            public List<KeyValuePair<string, string>> Values { get; private set; } = new List<KeyValuePair<string, string>>(capacity:0);
            
            public void Clear()
            {
                TagName = string.Empty;
                Values.Clear();
            }

            /// <summary>
            /// Copies the tag name and rebuilds Values from source, so afterwards the two instances
            /// share no list. Field and FieldId are left as they are.
            /// </summary>
            public void Update(BindFieldInfo source)
            {
                TagName = source.TagName;
                Values.Clear();
                foreach (var m in source.Values)
                {
                    Values.Add(new KeyValuePair<string, string>(m.Key, m.Value));
                }
            }

            public void Serialize(BinaryWriter writer)
            {
                // Layout: Field as one byte, FieldId as Int32, TagName, a UInt16 pair count, then
                // key and value strings per pair. Deserialize reads in the same order.
                writer.Write((byte)Field);
                writer.Write(FieldId);
                writer.Write(TagName);
                writer.Write((ushort)Values.Count);
                foreach (var m in Values)
                {
                    writer.Write(m.Key);
                    writer.Write(m.Value);
                }
            }
         
            public void Deserialize(BinaryReader reader)
            {                
                Field = (BindFields)reader.ReadByte();
                FieldId = reader.ReadInt32();
                TagName = reader.ReadString();
                // Values is cleared before reading, so a reused instance holds only the pairs from
                // the stream.
                Values.Clear();
                var count = reader.ReadUInt16();
                for(var i = 0; i< count; i++)
                {
                    Values.Add(new KeyValuePair<string, string>(reader.ReadString(), reader.ReadString()));
                }
            }

            public void Serialize(XmlElement node)
            {
                // Field is written as its integer value. The Values element is added only when
                // there is at least one pair, and Deserialize treats its absence as an empty list.
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "FieldType", (int)Field);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "FieldId", FieldId);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TagName", TagName);
                if(Values.Count > 0)
                {
                    var nodeValues = XmlHelper.AppendElement(node.OwnerDocument, node, "Values");
                    foreach (var m in Values)
                    {
                        var nodeValue = XmlHelper.AppendElement(node.OwnerDocument, nodeValues, "Value");
                        XmlHelper.AppendAttribute(node.OwnerDocument, nodeValue, "TagValue", m.Key);
                        XmlHelper.AppendAttribute(node.OwnerDocument, nodeValue, "FieldValue", m.Value);
                    }
                }
            }

            public void Deserialize(XmlElement node)
            {
                // Missing FieldType or FieldId attributes fall back to 0, so an element without
                // attributes reads as a Custom entry with FieldId 0.
                Field = (JobTicketBindInfo.BindFields)node.TryGetAttributeInt("FieldType", 0);
                FieldId = node.TryGetAttributeInt("FieldId", 0);
                TagName = node.GetAttributeValue("TagName", string.Empty);
                Values.Clear();
                
                var valuesNode = node.SelectSingleNode("Values") as XmlElement;
                if(valuesNode != null)
                {
                    foreach (XmlNode valueNode in valuesNode.SelectNodes("Value"))
                    {
                        Values.Add(new KeyValuePair<string, string>(
                            valueNode.GetAttributeValue("TagValue", string.Empty),
                            valueNode.GetAttributeValue("FieldValue", string.Empty)
                        ));
                    }
                }
            }
        }

        /// <summary>
        /// Stored as a byte in the binary form and as an int in XML, so existing numbers must keep
        /// their meaning.
        /// </summary>
        public enum BindFields : byte
        {
            Custom=0,
            Priority=1,
            Time=2,
            Text=3,
            Comment=4
        }

        /// <summary>
        /// Builds new BindFieldInfo objects rather than reusing the ones in source, so later edits
        /// to either side do not affect the other.
        /// </summary>
        public void Update(JobTicketBindInfo source)
        {
            TagName = source.TagName;
            Fields.Clear();
            foreach (var sf in source.Fields)
            {
                var f = new BindFieldInfo(sf.Field, sf.FieldId);
                f.Update(sf);                
                Fields.Add(f);
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            // Layout: TagName, a UInt16 field count, then each field's own binary block.
            writer.Write(TagName);
            writer.Write((ushort)Fields.Count);
            foreach (var m in Fields)
            {
                m.Serialize(writer);
            }
        }
        
        public void Deserialize(BinaryReader reader)
        {
            TagName = reader.ReadString();
            Fields.Clear();
            var count = reader.ReadUInt16();
            for (var i=0; i<count; i++)
            {
                Fields.Add(new BindFieldInfo(reader));
            }
        }

        /// <summary>
        /// Produces a Fields element with one Field child per entry, even when there are no fields;
        /// Deserialize also accepts an element without it.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TagName", TagName);
            var nodeFields = XmlHelper.AppendElement(node.OwnerDocument, node, "Fields");
            foreach (var m in Fields)
            {                
                var nodeField = XmlHelper.AppendElement(node.OwnerDocument, nodeFields, "Field");
                m.Serialize(nodeField);
            }
        }

        public void Deserialize(XmlElement node)
        {
            TagName = node.GetAttributeValue("TagName", string.Empty);
            Fields.Clear();
            var nodeFields = node.SelectSingleNode("Fields") as XmlElement;
            if (nodeFields != null)
            {
                foreach (XmlNode nodeField in nodeFields.SelectNodes("Field"))
                {
                    Fields.Add(new BindFieldInfo((XmlElement)nodeField));
                }
            }            
        }

    }
}
