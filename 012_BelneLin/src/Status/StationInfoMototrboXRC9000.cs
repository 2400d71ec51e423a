/*
 * Holds the connection settings for one MototrboXRC9000 station and saves them as attributes on a
 * single XML element. The settings are a host, three pairs of remote and local ports, a TMS
 * dispatcher ID, a radio range and a site name. Serialize and Deserialize each call the
 * StationInfoCommon version first, then write or read this class's own attributes on the same
 * node. The attribute names in both methods must stay identical, because Deserialize finds each
 * value only by the name Serialize wrote. The field initializers are also the fallback values
 * Deserialize passes for attributes that are absent.
 */
namespace BelneLin.Status
{
    using System.Xml;
    using BelneLin.Common;

    /// <summary>
    /// 存储MototrboXRC9000数据类.
    /// </summary>
    public class StationInfoMototrboXRC9000 : StationInfoCommon
    {
        #region private variable
        // 服务器IP地址.
        private string m_hostName = string.Empty;

        // 远程port端口号.
        private int m_rrsPortRemote = 4005;
        /// <summary>
        /// Remote and local RRS ports both start at 4005, but they are stored and serialized
        /// separately, so changing one does not change the other; the GPS and TMS pairs below work
        /// the same way.
        /// </summary>
        private int m_rrsPortLocal = 4005;

        // GPS端口号.
        private int m_gpsPortRemote = 4001;
        private int m_gpsPortLocal = 4001;

        // TMS端口号.
        private int m_tmsPortRemote = 4007;
        private int m_tmsPortLocal = 4007;

        // TMS DispatcherID.
        private int m_tmsDispatcherId = 64250;

        // 电台范围.
        private string m_radioRange = string.Empty;

        // CP Site Name
        private string m_systemName = string.Empty;
        #endregion

        #region public function

        /// <summary>
        /// 构造函数.
        /// </summary>
        public StationInfoMototrboXRC9000()
        {
        }

        /// <summary>
        /// 主机名称.
        /// </summary>
        /// <value>The name of the host.</value>
        public string HostName
        {
            get { return m_hostName; } 
            set { m_hostName = value; } 
        }

        /// <summary>
        /// RRS端口远程.
        /// </summary>
        /// <value>The remote PortRRS.</value>
        public int RRSPortRemote
        {
            get { return m_rrsPortRemote;} 
            set { m_rrsPortRemote = value; } 
        }

        /// <summary>
        /// RRS端口的本地端口.
        /// </summary>
        /// <value>The local port RRS.</value>
        public int RRSPortLocal
        {
            get { return m_rrsPortLocal; }
            set { m_rrsPortLocal = value; }
        }

        /// <summary>
        /// GPS端口远程.
        /// </summary>
        /// <value>The remote port GPS.</value>
        public int GPSPortRemote
        {
            get { return m_gpsPortRemote; }
            set { m_gpsPortRemote = value; }
        }

        /// <summary>
        /// GPS端口的本地端口.
        /// </summary>
        /// <value>The local port GPS.</value>
        public int GPSPortLocal
        {
            get { return m_gpsPortLocal; }
            set { m_gpsPortLocal = value; }
        }

        /// <summary>
        /// TMS端口远程.
        /// </summary>
        /// <value>TMS端口远程.</value>
        public int TMSPortRemote
        {
            get { return m_tmsPortRemote; }
            set { m_tmsPortRemote = value; }
        }

        /// <summary>
        /// TMS端口的本地端口.
        /// </summary>
        /// <value>The local port TMS.</value>
        public int TMSPortLocal
        {
            get { return m_tmsPortLocal; }
            set { m_tmsPortLocal = value; }
        }

        /// <summary>
        /// dispatcher ID 用来指定TMS DataServer时使用.
        /// </summary>
        public int TMSDispatcherId
        {
            get { return m_tmsDispatcherId; }
            set { m_tmsDispatcherId = value; }
        }

        /// <summary>
        /// 射频范围，GALVETIX.TMS.DataServer.Motorola.TMS需要. Gets or sets the radio range.
        /// </summary>
        public string RadioRange
        {
            get { return m_radioRange; }
            set { m_radioRange = value; }
        }

        /// <summary>
        /// CPSite Name. Gets or sets the Site Name.
        /// </summary>
        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        /// <summary>
        /// Writes the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public override void Serialize(XmlElement node)
        {
            // Base attributes are appended first, so this element carries the common station data
            // as well as the fields below.
            base.Serialize(node);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", m_hostName);
            // Each remote port is written under a name ending in Controller rather than Remote,
            // and Deserialize reads those same Controller names back.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RRSPortController", m_rrsPortRemote);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RRSPortLocal", m_rrsPortLocal);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GPSPortController", m_gpsPortRemote);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GPSPortLocal", m_gpsPortLocal);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSPortController", m_tmsPortRemote);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSPortLocal", m_tmsPortLocal);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSDispatcherID", m_tmsDispatcherId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioRange", m_radioRange);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
        }

        /// <summary>
        /// Deserializes the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public override void Deserialize(XmlElement node)
        {
            // Runs the base read first, in the same order Serialize uses.
            base.Deserialize(node);
            // Unlike the other fields, the host name is read without passing the current value as
            // a fallback.
            m_hostName = XmlHelper.GetAttributeValue(node, "HostName");
            // Each numeric field passes its current value as text for the fallback and parses the
            // result with int.Parse. That call throws FormatException when the attribute holds
            // text that is not an integer, such as "40a5". When RRSPortController is missing, the
            // current value is used, which is 4005 on a new instance.
            m_rrsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "RRSPortController", m_rrsPortRemote.ToString()));
            m_rrsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "RRSPortLocal", m_rrsPortLocal.ToString()));
            m_gpsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "GPSPortController", m_gpsPortRemote.ToString()));
            m_gpsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "GPSPortLocal", m_gpsPortLocal.ToString()));
            m_tmsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "TMSPortController", m_tmsPortRemote.ToString()));
            m_tmsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "TMSPortLocal", m_tmsPortLocal.ToString()));
            // The dispatcher ID, 64250 on a new instance, goes through the same parse as the
            // ports.
            m_tmsDispatcherId = int.Parse(XmlHelper.GetAttributeValue(node, "TMSDispatcherID", m_tmsDispatcherId.ToString()));
            // The string fields pass their current value straight in as the fallback, with no
            // parsing step.
            m_radioRange = XmlHelper.GetAttributeValue(node, "RadioRange", m_radioRange);
            m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
        }
        #endregion
    }
}
