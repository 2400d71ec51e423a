/*
 * Holds an on/off flag and a byte range for normal values, copies those three values from another
 * instance, and saves or restores them either as XML attributes or as three bytes in a binary
 * stream.
 */
using BelneLin.Common;
using System.Xml;
using System.IO;

namespace BelneLin.Status
{
    public class StationSystemConfig : ISerializableObject
    {
        private bool m_used;
        private byte m_normalMinValue;
        /// <summary>
        /// Defaults to 255, so an unset config covers the whole byte range, 0 to 255.
        /// </summary>
        private byte m_normalMaxValue = 255;

        public bool Used
        {
            get { return m_used; }
            set { m_used = value; }
        }

        public byte NormalMinValue
        {
            get { return m_normalMinValue; }
            set { m_normalMinValue = value; }
        }

        public byte NormalMaxValue
        {
            get { return m_normalMaxValue; }
            set { m_normalMaxValue = value; }
        }

        public void Update(StationSystemConfig source)
        {
            m_used = source.m_used;
            m_normalMinValue = source.m_normalMinValue;
            m_normalMaxValue = source.m_normalMaxValue;
        }

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", m_used);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NormalMinValue", m_normalMinValue);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NormalMaxValue", m_normalMaxValue);
        }

        public void Deserialize(XmlElement node)
        {
            // A missing attribute falls back to the field's current value. Text that fails to
            // parse makes bool.Parse or byte.Parse throw, for example "256" for a byte.
            m_used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", m_used.ToString()));
            m_normalMinValue = byte.Parse(XmlHelper.GetAttributeValue(node, "NormalMinValue", m_normalMinValue.ToString()));
            m_normalMaxValue = byte.Parse(XmlHelper.GetAttributeValue(node, "NormalMaxValue", m_normalMaxValue.ToString()));
        }

        public void Serialize(BinaryWriter writer)
        {
            // Writes exactly three bytes, one for the flag and one for each limit.
            // Deserialize(BinaryReader) must read them in this same order.
            writer.Write(m_used);
            writer.Write(m_normalMinValue);
            writer.Write(m_normalMaxValue);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_used = reader.ReadBoolean();
            m_normalMinValue = reader.ReadByte();
            m_normalMaxValue = reader.ReadByte();
        }

    }
}
