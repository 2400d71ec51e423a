/*
 * Holds the connection settings of one Pulsar station and moves them to and from XML attributes on
 * a single element. Serialize writes the base class data first, then the host, the ports, the
 * radio identifier, the station, site and LpuID numbers and both channel flags. Deserialize reads
 * the same attribute names back after the base. GetUsedPorts reports the local TCP port, but only
 * while the station is marked as used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml;

using BelneLin.Common;
using BelneLin.Status;
using BelneLin.Properties;

namespace BelneLin.Status
{
    /// <summary>
    /// Класс описывает информацию для протокола Пульсар
    /// </summary>
    public class StationInfoPulsar : StationInfoCommon
    {
        /// <summary>
        /// Номер станции базы
        /// </summary>
        public byte StationId { get; set; } = 1;

        /// <summary>
        /// Признак подключения канала 1
        /// </summary>
        public bool UseChannel0 { get; set; } = true;

        /// <summary>
        /// Признак подключения канала 2
        /// </summary>
        public bool UseChannel1 { get; set; } = true;

        /// <summary>
        /// стандартный конструктор
        /// </summary>
        public StationInfoPulsar()
        {
        }

        /// <summary>
        /// Starts empty rather than null and stays empty when the XML has no HostName attribute.
        /// </summary>
        string m_hostName = string.Empty;
        /// <summary>
        /// Имя хоста удаленного Пульсара
        /// </summary>
        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        /// <summary>
        /// The default remote port, 6201, survives loading when the element has no Port attribute,
        /// because Deserialize passes the current value as the fallback.
        /// </summary>
        int m_port = 6201;
        /// <summary>
        /// Удаленный порт Пульсара
        /// </summary>
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Stays zero until it is set or loaded, and GetUsedPorts reports it exactly as stored.
        /// </summary>
        int m_localPort;
        /// <summary>
        /// Локальный порт Пульсара
        /// </summary>
        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        int m_radioId = 64250;
        /// <summary>
        /// Фиксированный входящий идентификатор РИ
        /// </summary>
        public int RadioID
        {
            get { return m_radioId; }
            set { m_radioId = value; }
        }

        /// <summary>
        /// Номер системы
        /// </summary>
        public Byte SiteId { get; set; }

        /// <summary>
        ///  Устаревший параметр, игнорируется
        /// </summary>
        public UInt16 LpuId { get; set; }

        /// <summary>
        /// Список используемых портов
        /// </summary>
        /// <returns></returns>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            // An unused station yields nothing, so it claims no port. A used one yields exactly
            // one TCP entry: this local port with a count of 1, no sharing, and a label made of
            // the service type followed by the station name in quotes.
            if (Used)
            {
                yield return new UsedPortInfo(
                    LocalPort,
                    1, System.Net.Sockets.ProtocolType.Tcp,
                    string.Empty,
                    Resources.ServiceType_Pulsar + " '" + Name + "'",
                    UsedPortInfo.PortShareModes.None);
            }
        }

        #region XML serialization

        /// <summary>
        /// Сериалиализация в XML
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            // The base class writes its attributes to this same element before the Pulsar-specific
            // ones are appended.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);

            // These byte and ushort values are written as numbers and read back through an int
            // parse, then narrowed by a cast.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "StationID", StationId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SiteID", SiteId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LpuID", LpuId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseChannel0", UseChannel0);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseChannel1", UseChannel1);
        }

        /// <summary>
        /// Десериалиазция из XML
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            // Each read passes the current field value as the fallback, so a missing attribute
            // keeps what was there. For example, an element without RadioID leaves 64250 in place.
            m_hostName = XmlHelper.GetAttributeValue(node, "HostName", m_hostName);
            m_port = XmlHelper.TryGetAttributeInt(node, "Port", m_port);
            m_localPort = XmlHelper.TryGetAttributeInt(node, "LocalPort", m_localPort);
            m_radioId = XmlHelper.TryGetAttributeInt(node, "RadioID", m_radioId);

            // In an unchecked context the cast keeps only the low eight bits, so a stored
            // StationID of 257 loads as 1.
            StationId = (Byte)XmlHelper.TryGetAttributeInt(node, "StationID", StationId);
            SiteId = (Byte)XmlHelper.TryGetAttributeInt(node, "SiteID", SiteId);
            LpuId = (UInt16)XmlHelper.TryGetAttributeInt(node, "LpuID", LpuId);
            UseChannel0 = XmlHelper.TryGetAttributeBoolean(node, "UseChannel0", UseChannel0);
            UseChannel1 = XmlHelper.TryGetAttributeBoolean(node, "UseChannel1", UseChannel1);
        }

        #endregion
    }
}
