using System.Collections.Generic;

using BelneLin.Common;
using BelneLin.Status;
using BelneLin.Properties;

using System.Xml;
using System;
using System.Net.Sockets;

namespace BelneLin.Status
{
    /// <summary>
    /// Класс описывает информацию для протокола Свифт
    /// </summary>
    public class StationInfoSwiftTracker : StationInfoCommon
    {
        /// <summary>
        /// Yields a single UDP port only while Used is set. Otherwise it yields nothing.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                yield return new UsedPortInfo(
                    LocalPort,
                    1, System.Net.Sockets.ProtocolType.Udp,
                    string.Empty,
                    Resources.ServiceType_SwiftGsm + " '" + Name + "'",
                    UsedPortInfo.PortShareModes.None);
            }
        }

        /// <summary>
        /// Локальный сетевой адаптер UDP сервера
        /// </summary>
        public string LocalInterface { get; set; } = string.Empty;

        /// <summary>
        /// локальный порт приёма по протоколу Свифт
        /// </summary>
        public int LocalPort { get; set; } = 4180;

        /// <summary>
        /// Текущая версия обмена по протоколу «Свифт» (2/1)
        /// </summary>
        public int Version { get; set; } = 2;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public StationInfoSwiftTracker()
        {
        }

        #region XML serialization
        /// <summary>
        /// Сериалиализация в XML
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            // The base attributes are written first. LocalInterface, LocalPort and Version are
            // added to the same element.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalInterface", LocalInterface);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", LocalPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Version", Version);
        }

        /// <summary>
        /// Десериалиазция из XML
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            // A missing attribute keeps the current value, so defaults such as port 4180 and
            // version 2 stay in effect.
            LocalInterface = XmlHelper.GetAttributeValue(node, "LocalInterface", LocalInterface);
            LocalPort = XmlHelper.TryGetAttributeInt(node, "LocalPort", LocalPort);
            // Any integer is accepted here. Values other than 2 or 1 are not rejected on load.
            Version = XmlHelper.TryGetAttributeInt(node, "Version", Version);
        }
        #endregion
    }
}
