/*
 * Wraps one dial pattern string used to test SIP ids. Whether the pattern excludes, and whether it
 * matches an id, are both decided by PatternHelper. The pattern can be stored through a
 * BinaryWriter or as a Pattern attribute on an XML element, and instances compare by their pattern
 * text.
 */
using System;
using System.IO;
using System.Xml;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Sip
{
    public class SipNumberPattern : IEquatable<SipNumberPattern>
    {
        #region Constructors

        public SipNumberPattern()
        { }

        public SipNumberPattern(string pattern)
            : base()
        {
            m_pattern = pattern;
        }

        /// <summary>
        /// Reads the pattern straight away, so the reader must be positioned at a string written by
        /// Serialize(BinaryWriter).
        /// </summary>
        public SipNumberPattern(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        #endregion

        #region Fields

        private string m_pattern = string.Empty;

        #endregion

        #region Methods

        public string Pattern // Read/write
        {
            get
            {
                return m_pattern;
            }
            set
            {
                m_pattern = value;
            }
        }

        /// <summary>
        /// SipProfileCollection tests exclude patterns before include patterns using this.
        /// </summary>
        public bool IsExclude()
        {
            return PatternHelper.IsExcludePattern(m_pattern);
        }

        public bool IsMatch(string sipId)
        {
            return PatternHelper.TestMatch(m_pattern, sipId);
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            return m_pattern;
        }

        public override int GetHashCode()
        {
            return m_pattern.GetHashCode();
        }

        /// <summary>
        /// Compares ordinally and case-sensitively with a plain string or with another pattern's
        /// text; any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
            {
                return m_pattern.Equals((string)obj);
            }
            else if (obj is SipNumberPattern)
            {
                return m_pattern.Equals(((SipNumberPattern)obj).m_pattern);
            }
            return false;
        }

        /// <summary>
        /// Ignores case under the invariant culture, unlike Equals(object).
        /// </summary>
        public bool Equals(SipNumberPattern other)
        {
            return m_pattern.Equals(other.m_pattern, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Serialization

        public void Serialize(BinaryWriter writer)
        {
            // BinaryWriter.Write(string) stores a length prefix followed by the text, which
            // ReadString in Deserialize reads back.
            writer.Write(m_pattern);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_pattern = reader.ReadString();
        }

        /// <summary>
        /// Serialize pattern to xml element
        /// </summary>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Pattern", m_pattern);
        }

        public void Deserialize(XmlElement node)
        {
            m_pattern = XmlHelper.GetAttributeValue(node, "Pattern");
        }

        #endregion
    }
}
