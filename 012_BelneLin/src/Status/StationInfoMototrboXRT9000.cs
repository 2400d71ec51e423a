/*
 * Holds the settings for one MototrboXRT9000 station and stores them as attributes and child
 * elements of one XML element. The settings are a host, ports, credentials, a radio ID, a transmit
 * timeout, a PrivacyInfo object and a list of AudioPathInfo entries. Serialize and Deserialize
 * call the StationInfoCommon versions first. The user name, password and privacy data are
 * encrypted and decrypted with the instance's Guid as text, so Deserialize needs the same Guid
 * that Serialize used. MergeRuntime runs the base merge, then merges the audio path lists when the
 * source is the same type.
 */
namespace BelneLin.Status
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using BelneLin.Common;
    using BelneLin.Status.AudioPath;

    /// <summary>
    /// 存储MototrboXRT9000数据类.
    /// </summary>
    public class StationInfoMototrboXRT9000 : StationInfoCommon
    {
        #region private variable
        // Auth类型
        private byte m_authType;

        private string m_hostName = string.Empty;

        private int m_port = 10001;
        private int m_localPort = 10001;
        private string m_userName = string.Empty;
        private string m_password = string.Empty;

        private string m_systemName = string.Empty;

        /// <summary>
        /// The transmit timeout defaults to 60 seconds and is saved as whole seconds, so any
        /// fraction of a second is lost when it is saved and read back.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        private int m_radioId = 64250;
        /// <summary>
        /// Privacy and the audio path list are created once here and exposed through get-only
        /// properties, so callers change these instances in place rather than replacing them.
        /// </summary>
        private PrivacyInfo m_privacy = new PrivacyInfo();
        private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();
        private static int C_VERSION = 1;
        #endregion

        #region public function

        /// <summary>
        /// Initializes a new instance of the <see cref="StationInfoMototrboXRT9000" /> class.
        /// 构造函数.
        /// </summary>
        public StationInfoMototrboXRT9000()
        {
        }

        /// <summary>
        /// 设置服务器IP.
        /// </summary>
        /// <value>The name of the host.</value>
        public string HostName
        {
            get { return m_hostName; } 
            set { m_hostName = value; } 
        }

        /// <summary>
        /// 远程端口.
        /// </summary>
        /// <value>The remote port.</value>
        public int Port
        {
            get { return m_port; } 
            set { m_port = value; } 
        }

        /// <summary>
        /// 本地端口.
        /// </summary>
        /// <value>The local port.</value>
        public int LocalPort
        {
            get { return m_localPort; } 
            set { m_localPort = value; } 
        }

        /// <summary>
        /// Type: 0 NONE ; 1 - Advanced Authentication Model : NA, USA (default), EUROPE ; 2 – Basic Authentication model.
        /// </summary>
        public byte AuthType
        {
            get { return m_authType; } 
            set { m_authType = value; } 
        }

        /// <summary>
        /// 设置用户名.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get { return m_userName; } 
            set { m_userName = value; } 
        }

        /// <summary>
        /// 设置密码.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return m_password; } 
            set { m_password = value; }
        }

        /// <summary>
        /// CP Site Name. Gets or sets the Site Name.
        /// </summary>
        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        /// <summary>
        /// 发射超时. Gets or sets the TX timeout.
        /// </summary>
        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            set { m_txTimeout = value; }
        }

        /// <summary>
        /// PCR 唯一标识符.
        /// </summary>
        public int RadioID
        {
            get { return m_radioId; }
            set { m_radioId = value; }
        }

        /// <summary>
        /// 加密信息Gets the privacy.
        /// </summary>
        public PrivacyInfo Privacy
        {
            get { return m_privacy; }
        }

        /// <summary>
        /// 配置音频路径，user X line in Remap. Gets the audio paths.
        /// </summary>
        public List<AudioPathInfo> AudioPaths
        {
            get { return m_audioPaths; }
        }

        /// <summary>
        /// Writes the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);

            // The version attribute comes right after the base attributes, and Deserialize reads
            // it with a fallback of 0.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AuthType", m_authType);
            // User name and password pass through DefaultCrypter.Encrypt, keyed by this instance's
            // Guid string, before they are written.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", DefaultCrypter.Encrypt(Guid.ToString(), m_userName));
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", DefaultCrypter.Encrypt(Guid.ToString(), m_password));
            // The host name is stored under IPAddress, not HostName as in the XRC9000 settings.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
            // The cast truncates, so a TxTimeout of 90.7 seconds is written as 90.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
            // The Privacy child is always created, and PrivacyInfo writes its own content into it
            // using the same Guid key as the credentials.
            XmlElement xmlPrivacy = XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");
            m_privacy.Serialize(xmlPrivacy, Guid.ToString());
            // AudioPaths is always appended, even for an empty list, with one AudioPath child for
            // each entry in list order.
            XmlElement xmlAudioPaths = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
            foreach (AudioPathInfo path in m_audioPaths)
            {
                var xmlPath = XmlHelper.AppendElement(xmlAudioPaths.OwnerDocument, xmlAudioPaths, "AudioPath");
                path.Serialize(xmlPath);
            }
        }

        /// <summary>
        /// Deserializes the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            // A document without this attribute parses as 0.
            int config_version = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));

            m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
            m_authType = byte.Parse(XmlHelper.GetAttributeValue(node, "AuthType", m_authType.ToString()));
            // Decryption uses this instance's Guid as the key; user name and password are read
            // without a fallback value.
            m_userName = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "UserName"));
            m_password = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "Password"));
            m_hostName = XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
            m_port = int.Parse(XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
            m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
            m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
            // The timeout is read as whole seconds and rebuilt with TimeSpan(0, 0, seconds), so an
            // attribute of 90 gives 1 minute 30 seconds. Text that is not an integer makes
            // int.Parse throw.
            m_txTimeout = new TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));
            // SelectSingleNode with a bare name looks only at direct children of node; with no
            // Privacy child, m_privacy keeps its current content.
            XmlElement xmlPrivacy = node.SelectSingleNode("Privacy") as XmlElement;
            if (xmlPrivacy != null)
            {
                m_privacy.Deserialize(xmlPrivacy, Guid.ToString());
            }

            XmlElement xmlAudioPaths = node.SelectSingleNode("AudioPaths") as XmlElement;
            if (xmlAudioPaths != null)
            {
                // The list is cleared only when an AudioPaths element exists. Without one, the
                // current entries stay; with an empty one, the list ends up empty.
                m_audioPaths.Clear();
	            XmlNodeList xmlAudioPath = xmlAudioPaths.SelectNodes("AudioPath");
	            foreach (XmlElement xn in xmlAudioPath)
                {
					// Each AudioPath child becomes a new AudioPathInfo added in document order, so
					// earlier entries are replaced rather than updated.
					var path = new AudioPathInfo();
					path.Deserialize(xn);
					m_audioPaths.Add(path);
                }
            }
        }

        /// <summary>
        /// Merges the runtime.
        /// </summary>
        /// <param name="source">The source.</param>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            // The base merge runs before the type check, so it happens even when source is not a
            // StationInfoMototrboXRT9000.
            base.MergeRuntime(source);
            var src = source as StationInfoMototrboXRT9000;
            if (src == null)
            {
                return;
            }

            // Only the audio path lists are merged here, with this instance's list as the target;
            // src.m_audioPaths can be read directly because src is the same class.
            MergeAudioPathRuntime(m_audioPaths, src.m_audioPaths);
        }
        #endregion
    }
}
