/*
 * Keeps a reserve set of connection settings for a station (host name, control ports and voice
 * ports) alongside the master configuration passed to the constructor. UpdateFullConfiguration
 * copies these values onto a configuration of the master's type. Serialize and Deserialize add
 * them as XML attributes after the base class has handled its own part, and do so only while Used
 * is set.
 */
namespace BelneLin.Status
{
    public class StationInfoMototrboFS1000Reserved : StationInfoCommonReserved<StationInfoMototrboFS1000>
    {
        private string m_hostName = @"192.168.0.100";
        private int m_port = 8002;
        private int m_localPort = 0;
        private int m_voicePort = 4000;
        private int m_localVoicePort = 4000;

        public StationInfoMototrboFS1000Reserved(StationInfoMototrboFS1000 master)
            : base(master)
        {
        }

        public string HostName
        {
            get
            {
                return m_hostName;
            }
            set
            {
                m_hostName = value;
            }
        }

        public int Port
        {
            get
            {
                return m_port;
            }
            set
            {
                m_port = value;
            }
        }

        public int LocalPort
        {
            get
            {
                return m_localPort;
            }
            set
            {
                m_localPort = value;
            }
        }

        public int VoicePort
        {
            get
            {
                return m_voicePort;
            }
            set
            {
                m_voicePort = value;
            }
        }

        public int LocalVoicePort
        {
            get
            {
                return m_localVoicePort;
            }
            set
            {
                m_localVoicePort = value;
            }
        }

        /// <summary>
        /// Overwrites all five connection fields of the given configuration with this reserve's
        /// values and touches nothing else on it.
        /// </summary>
        protected override void UpdateFullConfiguration(StationInfoMototrboFS1000 config)
        {
            config.HostName = HostName;
            config.Port = Port;
            config.LocalPort = LocalPort;
            config.VoicePort = VoicePort;
            config.LocalVoicePort = LocalVoicePort;
        }

		#region ISerializable

        public override void Serialize(System.Xml.XmlElement node)
        {
			base.Serialize(node);

            if (Used)
            {
                // The host name is stored under the attribute name IPAddress, and the local voice
                // port under VoiceLocalPort. Deserialize reads the same names, so renaming one
                // means changing both.
                Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
                Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
                Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
                // For a master marked as a data radio, the voice ports are left out of the XML.
                if (!Master.IsDataRadio)
                {
                    Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoicePort", m_voicePort);
                    Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceLocalPort", m_localVoicePort);
                }
            }
		}

        public override void Deserialize(System.Xml.XmlElement node)
		{
			base.Deserialize(node);

            // When Used is false nothing more is read and the fields keep their current values.
            // The voice ports also keep theirs when the master is a data radio.
            if (Used)
            {
                m_hostName = Common.XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
                // int.Parse throws on text that is not an integer, so a malformed port attribute
                // stops loading.
                m_port = int.Parse(Common.XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
                m_localPort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
                if (!Master.IsDataRadio)
                {
                    m_voicePort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "VoicePort", m_voicePort.ToString()));
                    m_localVoicePort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "VoiceLocalPort", m_localVoicePort.ToString()));
                }
            }
		}

		#endregion
    }
}
