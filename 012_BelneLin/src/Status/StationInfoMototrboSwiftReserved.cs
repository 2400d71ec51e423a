/*
 * Applies the same reserve-settings pattern to a different master type: a host name, control ports
 * and voice ports that can be copied onto the master's configuration and are stored as XML
 * attributes while Used is set.
 */
namespace BelneLin.Status
{
	public class StationInfoMototrboSwiftReserved : StationInfoCommonReserved<StationInfoMototrboSwift>
	{
		private string m_hostName = @"192.168.0.100";
		private int m_port = 8002;
		private int m_localPort = 0;
		private int m_voicePort = 4000;
		private int m_localVoicePort = 4000;

		public StationInfoMototrboSwiftReserved(StationInfoMototrboSwift master)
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
		/// Copies the host name and all four ports onto the given configuration, overwriting what
		/// it held.
		/// </summary>
		protected override void UpdateFullConfiguration(StationInfoMototrboSwift config)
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

			// An unused reserve writes only what the base class writes.
			if (Used)
			{
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
				// Voice ports are saved only when the master is not a data radio, matching the
				// condition in Deserialize.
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

			if (Used)
			{
				// The host name is read from the IPAddress attribute as plain text and is not
				// parsed as an address, so either a name or an address loads.
				m_hostName = Common.XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
				m_port = int.Parse(Common.XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
				m_localPort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
				if (!Master.IsDataRadio)
				{
					// The voice ports keep their current values when the master is a data radio,
					// and int.Parse throws on non-numeric text.
					m_voicePort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "VoicePort", m_voicePort.ToString()));
					m_localVoicePort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "VoiceLocalPort", m_localVoicePort.ToString()));
				}
			}
		}

		#endregion
	}
}
