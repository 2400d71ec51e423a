/*
 * Stores a host name, user name, password and agency name as XML attributes after the base-class
 * data, along with a ConfigVersion number. The password passes through DefaultCrypter with the
 * station Guid string, and all other values are plain text. GetUsedPorts reports no ports, and
 * MergeRuntime adds nothing beyond the base merge.
 */
using BelneLin.Common;
using BelneLin.Properties;
using System;
using System.Collections.Generic;
using System.Xml;

namespace BelneLin.Status
{
    public class StationInfoWaveUgw : StationInfoCommon
    {
        /// <summary>
        /// This number is written as the ConfigVersion attribute on every save.
        /// </summary>
        private static int C_VERSION = 1;

        private string m_hostName = String.Empty;
        private string m_userName = String.Empty;
        private string m_password = String.Empty;
        private string m_agencyName = String.Empty;

        public StationInfoWaveUgw()
        {}

        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }
        public string AgencyName
        {
            get { return m_agencyName; }
            set { m_agencyName = value; }
        }

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "ConfigVersion", C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "HostName", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "UserName", m_userName);
            // The Guid string is given to the crypter, so a password saved under one Guid is
            // decrypted with whatever Guid is loaded on read.
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Password", DefaultCrypter.Encrypt(Guid.ToString(), m_password));
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "AgencyName", m_agencyName);
        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            // ConfigVersion defaults to "0" when absent; int.Parse throws if the value is not an
            // integer.
            var configVersion = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
            m_hostName = XmlHelper.GetAttributeValue(node, "HostName", m_hostName);
            m_userName = XmlHelper.GetAttributeValue(node, "UserName", m_userName);
            // This runs after base.Deserialize, so the Guid passed here is whatever that call
            // left. A missing Password attribute is decrypted from an empty string.
            m_password = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "Password", string.Empty));
            m_agencyName = XmlHelper.GetAttributeValue(node, "AgencyName", m_agencyName);
        }

        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
        }

        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            // This station type reserves no local ports, so the sequence is always empty.
            yield break;
        }
    }

}
