/*
 * Holds the settings of one controller station on top of StationInfoCommon: host name, RRS, GPS
 * and TMS port pairs, dispatcher id, range and system name. A primary instance owns a list of
 * reserve instances of the same class and a list of external sites. A reserve keeps only Used, the
 * host and the RRS ports, and has no reserve list. Serialize and Deserialize write and read these
 * in the same order, nesting reserves under a Reserves element. GetUsedPorts reports the local
 * ports the station and its used reserves occupy.
 */
using BelneLin.Common;
using BelneLin.Properties;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;

namespace BelneLin.Status
{
    public class StationInfoMototrboXRC : StationInfoCommon
    {
        private string m_hostName = string.Empty;
        /// <summary>
        /// These defaults matter beyond construction: Deserialize passes each current value as the
        /// fallback, so a missing attribute keeps them.
        /// </summary>
        private int m_rrsPortRemote = 4005;
        /// <summary>
        /// A local RRS port of 0 means GetUsedPorts reports no RRS port.
        /// </summary>
        private int m_rrsPortLocal = 0;
        private int m_gpsPortRemote = 4001;
        private int m_gpsPortLocal = 4001;
        private bool m_allowAdaptiveGpsTrigger = false;
        private int m_tmsPortRemote = 4007;
        private int m_tmsPortLocal = 4007;
        private int m_tmsDispatcherId = 64250;
        private string m_radioRange = string.Empty;
        private string m_systemName = string.Empty;
        private ushort m_subscribeDialogId = 0;

        private bool m_isReserve = false;
        /// <summary>
        /// Created only for a primary; a reserve keeps it null, so Reserves is null on a reserve.
        /// </summary>
        private List<StationInfoMototrboXRC> m_reserves;

        public List<ExternalSiteInfo> ExternalSites { get; } = new List<ExternalSiteInfo>();
        public StationInfoMototrboXRC() : this(false) { }

        /// <summary>
        /// The reserve flag is fixed here and decides which fields the XML methods write and read.
        /// </summary>
        public StationInfoMototrboXRC(bool reserve)
        {
            m_isReserve = reserve;
            if (!reserve)
                m_reserves = new List<StationInfoMototrboXRC>();
        }

        public string HostName { get => m_hostName; set => m_hostName = value; }
        public int RRSPortRemote { get => m_rrsPortRemote; set => m_rrsPortRemote = value; }
        public int RRSPortLocal { get => m_rrsPortLocal; set => m_rrsPortLocal = value; }
        public int GPSPortRemote { get => m_gpsPortRemote; set => m_gpsPortRemote = value; }
        public int GPSPortLocal { get => m_gpsPortLocal; set => m_gpsPortLocal = value; }
        public int TMSPortRemote { get => m_tmsPortRemote; set => m_tmsPortRemote = value; }
        public int TMSPortLocal { get => m_tmsPortLocal; set => m_tmsPortLocal = value; }
        public int TMSDispatcherId { get => m_tmsDispatcherId; set => m_tmsDispatcherId = value; }
        public string RadioRange { get => m_radioRange; set => m_radioRange = value; }
        public string SystemName { get => m_systemName; set => m_systemName = value; }
        public bool AllowAdaptiveGpsTrigger { get => m_allowAdaptiveGpsTrigger; set => m_allowAdaptiveGpsTrigger = value; }
        public ushort SubscribeDialogId { get => m_subscribeDialogId; set => m_subscribeDialogId = value; }

        public bool IsReserve => m_isReserve;
        public List<StationInfoMototrboXRC> Reserves => m_reserves;

        /// <summary>
        /// A reserve writes only Used in place of the base fields. In the XML, remote ports are
        /// named "...Controller".
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            if (!IsReserve)
                base.Serialize(node);
            else
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RRSPortController", m_rrsPortRemote);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RRSPortLocal", m_rrsPortLocal);
            if (!IsReserve)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "GPSPortController", m_gpsPortRemote);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "GPSPortLocal", m_gpsPortLocal);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowAdaptiveGpsTrigger", m_allowAdaptiveGpsTrigger);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSPortController", m_tmsPortRemote);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSPortLocal", m_tmsPortLocal);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TMSDispatcherID", m_tmsDispatcherId);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioRange", m_radioRange);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "SubscribeDialogId", m_subscribeDialogId);

                var externalSitesNode = XmlHelper.AppendElement(node.OwnerDocument, node, "ExternalSites");
                foreach (var site in ExternalSites)
                {
                    var siteNode = XmlHelper.AppendElement(node.OwnerDocument, externalSitesNode, "Site");
                    site.Serialize(siteNode);
                }

                var reservesNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Reserves");
                // Each reserve was built with the reserve flag set, so it writes only Used,
                // HostName and the RRS ports, and nesting stops at one level.
                foreach (var reserve in m_reserves)
                {
                    var reserveNode = XmlHelper.AppendElement(node.OwnerDocument, reservesNode, "Reserve");
                    reserve.Serialize(reserveNode);
                }
            }
        }

        /// <summary>
        /// The instance's reserve flag must match how the node was written, since it picks which
        /// attributes are read. The reserve path reads Used with its current value as the fallback.
        /// </summary>
        public override void Deserialize(XmlElement node)
        {
            if (!IsReserve)
                base.Deserialize(node);
            else
                Used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));
            m_hostName = XmlHelper.GetAttributeValue(node, "HostName");
            // A missing attribute falls back to the current field, so a new instance reading a
            // node without RRSPortController gets 4005.
            m_rrsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "RRSPortController", m_rrsPortRemote.ToString()));
            m_rrsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "RRSPortLocal", m_rrsPortLocal.ToString()));
            if (!IsReserve)
            {
                m_gpsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "GPSPortController", m_gpsPortRemote.ToString()));
                m_gpsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "GPSPortLocal", m_gpsPortLocal.ToString()));
                m_allowAdaptiveGpsTrigger = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowAdaptiveGpsTrigger", m_allowAdaptiveGpsTrigger.ToString()));
                m_tmsPortRemote = int.Parse(XmlHelper.GetAttributeValue(node, "TMSPortController", m_tmsPortRemote.ToString()));
                m_tmsPortLocal = int.Parse(XmlHelper.GetAttributeValue(node, "TMSPortLocal", m_tmsPortLocal.ToString()));
                m_tmsDispatcherId = int.Parse(XmlHelper.GetAttributeValue(node, "TMSDispatcherID", m_tmsDispatcherId.ToString()));
                m_radioRange = XmlHelper.GetAttributeValue(node, "RadioRange", m_radioRange);
                m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
                m_subscribeDialogId = ushort.Parse(XmlHelper.GetAttributeValue(node, "SubscribeDialogId", m_subscribeDialogId.ToString()));

                // Cleared before loading, as the reserve list is below.
                ExternalSites.Clear();
                var externalSitesNode = node.SelectSingleNode("ExternalSites") as XmlElement;
                if (externalSitesNode != null)
                {
                    foreach (var siteNode in externalSitesNode.SelectNodes("Site"))
                    {
                        // SelectNodes yields XmlNode items; only elements are passed on to the
                        // cast and Deserialize.
                        if (siteNode is XmlElement)
                        {
                            var site = new ExternalSiteInfo();
                            site.Deserialize((XmlElement)siteNode);
                            ExternalSites.Add(site);
                        }
                    }
                }

                // Like ExternalSites, m_reserves is cleared before loading so that loading twice
                // does not duplicate them.
                m_reserves.Clear();
                var reservesNode = node.SelectSingleNode("Reserves") as XmlElement;
                if (reservesNode != null)
                {
                    foreach (var reserveNode in reservesNode.SelectNodes("Reserve"))
                    {
                        if (reserveNode is XmlElement)
                        {
                            // Built as a reserve so that it reads the reduced attribute set
                            // written for reserves.
                            var reserve = new StationInfoMototrboXRC(true);
                            reserve.Deserialize((XmlElement)reserveNode);
                            m_reserves.Add(reserve);
                        }
                    }
                }
            }
        }

        #region IUsesPort
        /// <summary>
        /// Runs as an iterator, so nothing is checked until it is enumerated. When the station is
        /// not Used it yields nothing, not even for reserves. RRS is reported over TCP when its
        /// local port is nonzero; GPS and TMS are reported over UDP only when both remote and local
        /// ports are nonzero.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (Used)
            {
                if (RRSPortLocal != 0)
                {
                    yield return new UsedPortInfo(RRSPortLocal, 1, ProtocolType.Tcp, string.Empty, Resources.ServiceType_XRC + " '" + Name + "'", UsedPortInfo.PortShareModes.None);
                }
                if (GPSPortRemote != 0 && GPSPortLocal != 0)
                {
                    yield return new UsedPortInfo(GPSPortLocal, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_XRC + " '" + Name + "' " + Resources.ServiceType_LRRP, UsedPortInfo.PortShareModes.None);
                }
                if (TMSPortRemote != 0 && TMSPortLocal != 0)
                {
                    yield return new UsedPortInfo(TMSPortLocal, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_XRC + " '" + Name + "' " + Resources.ServiceType_TMS, UsedPortInfo.PortShareModes.None);
                }
                // Each used reserve with a nonzero local RRS port is listed under the primary's
                // Name, marked as a reserve.
                foreach (var reserve in Reserves)
                {
                    if ((reserve.Used) && (reserve.RRSPortLocal != 0))
                    {
                        yield return new UsedPortInfo(reserve.RRSPortLocal, 1, ProtocolType.Tcp, string.Empty, Resources.ServiceType_XRC + " '" + Name + "' " + Resources.ServiceMode_Reserve, UsedPortInfo.PortShareModes.None);
                    }
                }

            }
        }
        #endregion
    }
}
