/*
 * Holds the settings of one serial port and moves them to and from two formats: name, line
 * settings, text encoding, message separator, protocol and two flags. Serialize and Deserialize
 * write and read the fields in one fixed order with no tags, so each must mirror the other
 * exactly. The BinaryReader constructor simply runs Deserialize. SerializeXml and DeserializeXml
 * store each setting as a named attribute, and on reading they substitute a default for any value
 * that does not parse. The port name doubles as the object's ID.
 */
using System;
using System.IO;
using BelneLin.Common;
using ObjectType = BelneLin.Common.ObjectType;
using Parity = System.IO.Ports.Parity;
using Handshake = System.IO.Ports.Handshake;
using StopBits = System.IO.Ports.StopBits;

namespace CylaVan.Objects.SerialPort
{
    /// <summary>
    /// ID is routed to PortName, so the port name is the key of a config, and ObjectType reports
    /// the SerialPortConfig tag that ObjectDeserializer switches on.
    /// </summary>
    public class SerialPortConfig : ObjectBase<string>
    {
        private string m_name = "COM1";
        private int m_baud = 9600;
        /// <summary>
        /// Left without an initialiser, so it starts at default(Parity), which is Parity.None; a
        /// new config is COM1 at 9600 baud, 8 data bits, one stop bit, no handshake.
        /// </summary>
        private Parity m_parity;
        private StopBits m_stopBits = StopBits.One;
        private int m_dataBits = 8;
        private Handshake m_handshake = Handshake.None;

        private TextEncoding m_textEncoding = TextEncoding.ASCII;
        public const string C_DEFAULT_SEPARATOR = "\n";
        private string m_newMessageSeparator = C_DEFAULT_SEPARATOR;
        private SerialPortProtocol m_protocol = SerialPortProtocol.Text;

        public SerialPortConfig() { }
        public SerialPortConfig(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// Setting ID renames the port, because both accessors use the same field as PortName.
        /// </summary>
        public override string ID
        {
            get { return PortName; }
            set { PortName = value; }
        }

        public string PortName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Baud
        {
            get { return m_baud; }
            set { m_baud = value; }
        }

        public Parity Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public StopBits StopBits
        {
            get { return m_stopBits; }
            set { m_stopBits = value; }
        }

        public int DataBits
        {
            get { return m_dataBits; }
            set { m_dataBits = value; }
        }

        public Handshake Handshake
        {
            get { return m_handshake; }
            set { m_handshake = value; }
        }
        public TextEncoding TextEncoding
        {
            get { return m_textEncoding; }
            set { m_textEncoding = value; }
        }

        public SerialPortProtocol Protocol
        {
            get { return m_protocol; }
            set { m_protocol = value; }
        }

        public string NewMessageSeparator
        {
            get { return m_newMessageSeparator; }
            set { m_newMessageSeparator = value; }
        }

        public bool StatusInformation { get; set; }

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return BelneLin.Common.ObjectType.SerialPortConfig; }
        }

        /// <summary>
        /// Layout, in order: bool Enabled, length-prefixed name, Int32 baud, one byte each for
        /// parity and stop bits, Int32 data bits, one byte each for handshake and encoding,
        /// length-prefixed separator, one byte for protocol, bool StatusInformation. Each enum is
        /// narrowed to a single byte here and cast back from that byte in Deserialize, so adding or
        /// moving a field requires the same change in both methods.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Enabled);
            writer.Write(m_name);
            writer.Write(m_baud);
            writer.Write((Byte)m_parity);
            writer.Write((Byte)m_stopBits);
            writer.Write(m_dataBits);
            writer.Write((Byte)m_handshake);
            writer.Write((Byte)m_textEncoding);
            writer.Write(m_newMessageSeparator);
            writer.Write((Byte)m_protocol);
            writer.Write(StatusInformation);
        }

        /// <summary>
        /// Reads exactly what Serialize wrote, in the same order; a misplaced read shifts every
        /// later field, e.g. swapping the baud and data-bits reads would load 8 as the baud and
        /// 9600 as the data bits without any error. Running out of bytes throws
        /// EndOfStreamException from the reader.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            Enabled = reader.ReadBoolean();
            m_name = reader.ReadString();
            m_baud = reader.ReadInt32();
            m_parity = (Parity)reader.ReadByte();
            m_stopBits = (StopBits)reader.ReadByte();
            m_dataBits = reader.ReadInt32();
            m_handshake = (Handshake)reader.ReadByte();
            m_textEncoding = (TextEncoding)reader.ReadByte();
            m_newMessageSeparator = reader.ReadString();
            m_protocol = (SerialPortProtocol)reader.ReadByte();
            StatusInformation = reader.ReadBoolean();
        }

        /// <summary>
        /// No separate ID bytes are written or read here: the ID is PortName, which the body
        /// already carries.
        /// </summary>
        protected override void  serializeId(BinaryWriter writer)
        {
        }

        protected override void  deserializeId(BinaryReader reader)
        {
        }

        public void SerializeXml(System.Xml.XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "enabled", Enabled);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "name", m_name);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "baud", m_baud);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "parity", m_parity);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "stopBits", m_stopBits);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "dataBits", m_dataBits);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "handshake", m_handshake);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "encoding", m_textEncoding.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "newMessageSeparator", m_newMessageSeparator);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "protocol", m_protocol);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "statusInformation", StatusInformation);
        }

        /// <summary>
        /// Fallbacks per attribute: a value that bool.TryParse rejects gives false for enabled and
        /// statusInformation; a non-numeric baud gives 9600 (e.g. baud="fast") and dataBits gives
        /// 8. Parity and handshake fall back to value 0 (None), stopBits to One and protocol to
        /// Text. Name, encoding and separator are given the values already on the object as their
        /// fallbacks.
        /// </summary>
        public void DeserializeXml(System.Xml.XmlElement node)
        {
            bool enabled;
            this.Enabled = bool.TryParse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "enabled"), out enabled) && enabled;
            m_name = BelneLin.Common.XmlHelper.GetAttributeValue(node, "name", this.PortName);
            int baud;
            m_baud = int.TryParse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "baud"), out baud) ? baud : 9600;
            String parity = BelneLin.Common.XmlHelper.GetAttributeValue(node, "parity", Parity.None.ToString());
            Parity parityResult;
            // Enum.TryParse is case-sensitive here, so "none" fails and gives 0, while a numeric
            // string such as "2" is accepted as that value.
            m_parity = (Parity)(Enum.TryParse<Parity>(parity, out parityResult) ? (int)parityResult : 0);
            String stopBits = BelneLin.Common.XmlHelper.GetAttributeValue(node, "stopBits", StopBits.One.ToString());
            StopBits stopBitsResult;
            m_stopBits = (StopBits)(Enum.TryParse<StopBits>(stopBits, out stopBitsResult) ? (int)stopBitsResult : (int)StopBits.One);
            int dataBits;
            m_dataBits = int.TryParse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "dataBits"), out dataBits) ? dataBits : 8;
            String handshake = BelneLin.Common.XmlHelper.GetAttributeValue(node, "handshake", Handshake.None.ToString());
            Handshake handshakeResult;
            m_handshake = (Handshake)(Enum.TryParse<Handshake>(handshake, out handshakeResult) ? (int)handshakeResult : 0);
            TextEncoding colour;
            // Unlike the other enums, a failed parse leaves m_textEncoding as it was instead of
            // resetting it.
            if (Enum.TryParse<TextEncoding>(BelneLin.Common.XmlHelper.GetAttributeValue(node, "encoding", m_textEncoding.ToString()), out colour))
                m_textEncoding = colour;
            m_newMessageSeparator = BelneLin.Common.XmlHelper.GetAttributeValue(node, "newMessageSeparator", m_newMessageSeparator);
            String protocol = BelneLin.Common.XmlHelper.GetAttributeValue(node, "protocol", SerialPortProtocol.Text.ToString());
            SerialPortProtocol protocolResult;
            m_protocol = (SerialPortProtocol)(Enum.TryParse<SerialPortProtocol>(protocol, out protocolResult) ? (int)protocolResult : (int)SerialPortProtocol.Text);
            bool statusInformation;
            StatusInformation = bool.TryParse(BelneLin.Common.XmlHelper.GetAttributeValue(node, "statusInformation"), out statusInformation) && statusInformation;
        }
    }
}
