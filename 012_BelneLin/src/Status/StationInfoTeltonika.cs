using BelneLin.Common;
using BelneLin.Status;
using BelneLin.Properties;

using System.Xml;
using System.Net.Sockets;

namespace BelneLin.Status
{
    /// <summary>
    /// Данные для сервиса Teltonika
    /// </summary>
    public class StationInfoTeltonika : StationInfoCommon
    {
        /// <summary>
        /// Локальный порт
        /// </summary>
        public int LocalPort { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public StationInfoTeltonika()
        {
        }

        #region XML serialization
        /// <summary>
        /// Сериалиализация в XML
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            // The base attributes are written first, then LocalPort is added to the same element.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", LocalPort);
        }

        /// <summary>
        /// Десериалиазция из XML
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            // Uses int.Parse, not the TryGet helpers. A missing attribute reuses the current port,
            // but a non-numeric value throws FormatException, and a value outside the int range
            // throws OverflowException.
            LocalPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", LocalPort.ToString()));
        }
        #endregion
    }
}
