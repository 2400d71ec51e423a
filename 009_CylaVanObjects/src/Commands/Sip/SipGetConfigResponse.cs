/*
 * Returns the SIP routing configuration as XML text in one string. OnSerialize saves it under a
 * marked root element, and OnDeserialize parses the text and loads it into the existing instance.
 */
using System.IO;
using System.Xml;
using CylaVan.Objects.Sip;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetConfigResponse : ResponseBase
    {
        /// <summary>
        /// Has no setter, so callers fill this instance, and OnDeserialize loads into it rather
        /// than replacing it.
        /// </summary>
        private SipRouting m_config = new SipRouting();

        public SipRouting Config
        {
            get { return m_config; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = XmlHelper.MarkingXmlDocument(document);
            m_config.Save(root);
            writer.Write(document.OuterXml);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(reader.ReadString());
            m_config.Load(document.DocumentElement);
        }
    }
}
