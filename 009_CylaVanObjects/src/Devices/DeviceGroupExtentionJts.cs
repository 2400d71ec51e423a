/*
 * Extends a device group with a system id, a Motorola proxy type and an MSI flag, all taken by the
 * one constructor and changeable afterwards through the properties.
 */
using System;
using BelneLin.Network.Motorola;

namespace CylaVan.Objects.Devices
{
    public class DeviceGroupExtentionJts : DeviceGroupExtention
    {
        private MotorolaProxyTypes m_proxyType;
        /// <summary>
        /// The true initializer runs before the constructor body, which then overwrites it with the
        /// useMsi argument.
        /// </summary>
        private bool m_useMsi = true;

        public DeviceGroupExtentionJts(int groupId, Guid systemId, MotorolaProxyTypes proxyType, bool useMsi) :
            base(groupId)
        {
            SystemId = systemId;
            m_proxyType = proxyType;
            m_useMsi    = useMsi;
        }

        public MotorolaProxyTypes ProxyType
        {
            get { return m_proxyType; }
            set { m_proxyType = value; }
        }

        public bool UseMsi
        {
            get { return m_useMsi; }
            set { m_useMsi = value; }
        }
    }
}
