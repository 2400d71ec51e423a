/*
 * Announces new SIP routing configuration, carried as XML text in one length-prefixed string.
 * Render saves the SipRouting under a root element from XmlHelper.MarkingXmlDocument and returns
 * the bytes. The reading constructor parses that string and passes the document element to
 * SipRouting.Load.
 */
using System.IO;
using System.Xml;
using CylaVan.Objects.Sip;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipConfigChangedEvent
    {
        private SipRouting m_config;

        public SipConfigChangedEvent(SipRouting config)
        {
            m_config = config;
        }

        /// <summary>
        /// Expects exactly what Render produces: a single string holding a complete XML document.
        /// </summary>
        public SipConfigChangedEvent(BinaryReader reader)
        {
            m_config = new SipRouting();
            XmlDocument document = new XmlDocument();
            document.LoadXml(reader.ReadString());
            m_config.Load(document.DocumentElement);
        }

        public SipRouting Config
        {
            get { return m_config; }
        }

        public byte[] Render()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                XmlDocument document = new XmlDocument();
                XmlElement root = XmlHelper.MarkingXmlDocument(document);
                m_config.Save(root);
                // The XML is written with a length prefix, which ReadString in the reading
                // constructor consumes.
                writer.Write(document.OuterXml);
                // Taken inside the using block, before the stream is disposed.
                return stream.ToArray();
            }
        }
    }
}
