/*
 * Describes a site by name and its list of radio group IDs in two encodings. One is a pair of XML
 * attributes, Name and RadioGroups, with the list converted to a single string; the other is a
 * binary form. Update copies another instance's values into this one. The list instance is created
 * once and never replaced, so a reference taken from RadioGroups sees every later Update or
 * Deserialize.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

using BelneLin.Common;

namespace BelneLin.Status
{
    public class CapacityPlusInfo : ISerializableObject
    {
        #region Properties

        private string m_cpSiteName = String.Empty;
        public string CPSiteName
        {
            get { return m_cpSiteName; }
            set
            {
                m_cpSiteName = value;
            }
        }

        private List<uint> m_radioGroups = new List<uint>();
        public List<uint> RadioGroups
        {
            get { return m_radioGroups; }
        }

        #endregion

        public void Update(CapacityPlusInfo source)
        {
            m_cpSiteName = source.m_cpSiteName;
            m_radioGroups.Clear();
            // Copies the elements rather than the list reference, so the two instances never share
            // one list.
            m_radioGroups.AddRange(source.m_radioGroups);
        }

        #region ISerializableObject Members

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", m_cpSiteName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioGroups", ConverterString.ListToString<uint>(m_radioGroups));
        }

        public void Deserialize(XmlElement node)
        {
            // If the Name attribute is absent, the current name is kept.
            m_cpSiteName = XmlHelper.GetAttributeValue(node, "Name", m_cpSiteName);
            m_radioGroups.Clear();
            m_radioGroups.AddRange(ConverterString.StringToList<uint>(XmlHelper.GetAttributeValue(node, "RadioGroups", String.Empty)));
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_cpSiteName);
            // The binary layout is the length-prefixed name, a ushort count, then 4 bytes per
            // group; for example, three groups take 2 + 12 bytes after the name.
            writer.Write((ushort) m_radioGroups.Count);

            foreach(uint unit in m_radioGroups)
            {
                writer.Write(unit);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            m_cpSiteName = reader.ReadString();
            m_radioGroups.Clear();

            int unitsCount = reader.ReadUInt16();

            for(int i = 0; i < unitsCount; i++)
            {
                m_radioGroups.Add(reader.ReadUInt32());
            }
        }

        #endregion
    }
}
