/*
 * Sends new SIP routing configuration as XML text in one length-prefixed string. Serialize saves
 * it under a root element from XmlHelper.MarkingXmlDocument, and Deserialize parses the text and
 * loads it into the current instance.
 */
using System.IO;
using System.Xml;
using CylaVan.Objects.Sip;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipSetConfigRequest : RequestBase
    {
        private SipRouting m_config = new SipRouting();

        public override CommandEnum Command
        {
            get { return CommandEnum.SipSetConfig; }
        }

        /// <summary>
        /// Replaceable, but a null value would make both Serialize and Deserialize throw.
        /// </summary>
        public SipRouting Config
        {
            get { return m_config; }
            set { m_config = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = XmlHelper.MarkingXmlDocument(document);
            m_config.Save(root);
            writer.Write(document.OuterXml);
        }

        public override void Deserialize(BinaryReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(reader.ReadString());
            // Loads into the existing object, so a SipRouting assigned earlier receives the
            // received settings.
            m_config.Load(document.DocumentElement);
        }
    }
}
