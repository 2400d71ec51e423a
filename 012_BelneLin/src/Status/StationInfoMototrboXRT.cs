/*
 * Holds connection, identity, data, privacy, audio path and billing settings for one station, plus
 * a list of reserve stations of the same type, and writes them to and reads them from XML
 * attributes and child elements. A primary instance, built with reserve false, owns the Reserves
 * list, and its Serialize and Deserialize call themselves on a child element for each reserve.
 * Reserve instances keep only Used, host name, port and local port. GetUsedPorts derives the TCP
 * ports the primary and its reserves occupy from LocalPort and the primary's service settings.
 */
namespace BelneLin.Status
{
	public class StationInfoMototrboXRT : StationInfoCommon
	{
		public StationInfoMototrboXRT() : this(false)
		{
		}

		/// <summary>
		/// Only a primary gets a Reserves list; for a reserve, m_reserves and so Reserves stay
		/// null, which keeps reserves from nesting further.
		/// </summary>
		public StationInfoMototrboXRT(bool reserve)
		{
			m_isReserve = reserve;

			if (!reserve)
				m_reserves = new System.Collections.Generic.List<StationInfoMototrboXRT>();
		}

		private string m_hostName = System.String.Empty;
		private int m_port = 10001;
		private int m_localPort = 0;
		private byte m_authType = 0x01;
		private string m_userName = System.String.Empty;
		private string m_password = System.String.Empty;
		private string m_systemName = System.String.Empty;
		/// <summary>
		/// The field starts at 60 seconds and is not passed through the TxTimeout setter.
		/// </summary>
		private System.TimeSpan m_txTimeout = System.TimeSpan.FromSeconds(60);
		private int m_radioId = 64250;
		private DataServiceTypes m_dataService = DataServiceTypes.None;
		private int m_dataRadioId = 64251;
		private bool m_allowBilling = false;
		private PrivacyInfo m_privacy = new PrivacyInfo();
		private System.Collections.Generic.List<AudioPath.AudioPathInfo> m_audioPaths = new System.Collections.Generic.List<AudioPath.AudioPathInfo>();

		public string HostName
		{
			get { return m_hostName; }
			set { m_hostName = value; }
		}

		public int Port
		{
			get { return m_port; }
			set { m_port = value; }
		}

		public int LocalPort
		{
			get { return m_localPort; }
			set { m_localPort = value; }
		}

		public byte AuthType
		{
			get { return m_authType; }
			set { m_authType = value; }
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

		public string SystemName
		{
			get { return m_systemName; }
			set { m_systemName = value; }
		}

		public System.TimeSpan TxTimeout
		{
			get { return m_txTimeout; }
			// Zero is kept as given, and any other value under 15 seconds, negative ones included,
			// becomes 15: 5 s gives 15 s, 0 gives 0, and 20 s stays 20 s.
			set
			{
				if (!value.Equals(System.TimeSpan.Zero) && (value.TotalSeconds < 15))
					m_txTimeout = System.TimeSpan.FromSeconds(15);
				else
					m_txTimeout = value;
			}
		}

		public int RadioID
		{
			get { return m_radioId; }
			set { m_radioId = value; }
		}

		public DataServiceTypes DataService
		{
			get { return m_dataService; }
			set { m_dataService = value; }
		}

		public int DataRadioID
		{
			get { return m_dataRadioId; }
			set { m_dataRadioId = value; }
		}

		public bool AllowBilling
		{
			get { return m_allowBilling; }
			set { m_allowBilling = value; }
		}

		public PrivacyInfo Privacy
		{
			get { return m_privacy; }
		}

		public System.Collections.Generic.List<AudioPath.AudioPathInfo> AudioPaths
		{
			get { return m_audioPaths; }
		}

		/// <summary>
		/// Written as ConfigVersion only on a primary element.
		/// </summary>
		private static int C_VERSION = 1;

		/// <summary>
		/// A reserve element gets Used in place of ConfigVersion and the base attributes, then the
		/// three connection attributes shared by both kinds, and nothing else.
		/// </summary>
		public override void Serialize(System.Xml.XmlElement node)
		{
			if (!IsReserve)
			{
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);

				base.Serialize(node);
			}
			else Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used.ToString());

			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
			if (!IsReserve)
			{
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "AuthType", m_authType);
				// The user name and password are passed through Common.DefaultCrypter.Encrypt with
				// this station's Guid string as the key argument, so Deserialize must be able to
				// read the same Guid before it calls Decrypt.
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", Common.DefaultCrypter.Encrypt(Guid.ToString(), m_userName));
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", Common.DefaultCrypter.Encrypt(Guid.ToString(), m_password));
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);
				System.Xml.XmlElement nodeData = Common.XmlHelper.AppendElement(node.OwnerDocument, node, "Data");
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, nodeData, "DataService", (byte)m_dataService);
				// The data radio ID is written only when a data service is set, so a station with
				// DataServiceTypes.None keeps no RadioID on its Data element.
				if (m_dataService != DataServiceTypes.None)
					Common.XmlHelper.AppendAttribute(node.OwnerDocument, nodeData, "RadioID", m_dataRadioId);

				// Whole seconds only: a timeout of 30.7 s is stored as 30.
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)TxTimeout.TotalSeconds);

				System.Xml.XmlElement nodePrivacy = Common.XmlHelper.AppendElement(node.OwnerDocument, node, "Privacy");
				m_privacy.Serialize(nodePrivacy, this.Guid.ToString());

				System.Xml.XmlElement nodePaths = Common.XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
				foreach (AudioPath.AudioPathInfo path in m_audioPaths)
				{
					System.Xml.XmlElement nodePath = Common.XmlHelper.AppendElement(nodePaths.OwnerDocument, nodePaths, "AudioPath");
					path.Serialize(nodePath);
				}

				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowAirtime", m_allowBilling);

				// Each reserve is written through this same method, and its IsReserve is true, so
				// it takes the short branch.
				System.Xml.XmlElement reservesNode = Common.XmlHelper.AppendElement(node.OwnerDocument, node, "Reserves");
				foreach (StationInfoMototrboXRT reserve in m_reserves)
				{
					System.Xml.XmlElement reserveNode = Common.XmlHelper.AppendElement(node.OwnerDocument, reservesNode, "Reserve");
					reserve.Serialize(reserveNode);
				}
			}
		}

		/// <summary>
		/// Missing attributes fall back to the current field values through the default argument of
		/// GetAttributeValue. Malformed numbers or booleans make the Parse calls throw.
		/// </summary>
		public override void Deserialize(System.Xml.XmlElement node)
		{
			int configVersion = C_VERSION;

			if (!IsReserve)
			{
				// The base data is read first because Guid, used below as the key argument for
				// Decrypt, comes from the base class.
				base.Deserialize(node);

				configVersion = System.Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
			}
			else Used = System.Boolean.Parse(Common.XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));

			m_hostName = Common.XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
			m_port = System.Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
			m_localPort = System.Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
			if (!IsReserve)
			{
				m_authType = System.Byte.Parse(Common.XmlHelper.GetAttributeValue(node, "AuthType", m_authType.ToString()));
				// No default is passed here, unlike the other attributes.
				m_userName = Common.DefaultCrypter.Decrypt(Guid.ToString(), Common.XmlHelper.GetAttributeValue(node, "UserName"));
				m_password = Common.DefaultCrypter.Decrypt(Guid.ToString(), Common.XmlHelper.GetAttributeValue(node, "Password"));
				m_radioId = System.Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
				m_systemName = Common.XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);
				System.Xml.XmlElement nodeData = node.SelectSingleNode("Data") as System.Xml.XmlElement;
				if (nodeData != null)
				{
					m_dataService = (DataServiceTypes)System.Byte.Parse(Common.XmlHelper.GetAttributeValue(nodeData, "DataService", ((byte)m_dataService).ToString()));
					if (m_dataService != DataServiceTypes.None)
						m_dataRadioId = System.Int32.Parse(Common.XmlHelper.GetAttributeValue(nodeData, "RadioID", m_dataRadioId.ToString()));
				}

				// The value is assigned to the field directly, so the TxTimeout setter's 15-second
				// floor does not run here: a stored 5 stays 5 s.
				m_txTimeout = System.TimeSpan.FromSeconds(System.Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));

				System.Xml.XmlElement nodePrivacy = node.SelectSingleNode("Privacy") as System.Xml.XmlElement;
				// Privacy is read before the audio paths on purpose, because the legacy key
				// mapping below searches m_privacy.PrivacyKeys.
				if (nodePrivacy != null) m_privacy.Deserialize(nodePrivacy, Guid.ToString());

				System.Xml.XmlElement nodePaths = (System.Xml.XmlElement)node.SelectSingleNode("AudioPaths");
				if (nodePaths != null)
				{
					// Existing paths are dropped only when an AudioPaths element is present;
					// without it the current list is kept.
					m_audioPaths.Clear();
					foreach (System.Xml.XmlElement nodePath in nodePaths.SelectNodes("AudioPath"))
					{
						AudioPath.AudioPathInfo path = new AudioPath.AudioPathInfo();
						path.Deserialize(nodePath);

						// Legacy: map old Privacy.KeyId (index) to new FullId
						if (path.PrivacyKeyId != 0 && PrivacyKeyInfo.GetAlgId(path.PrivacyKeyId) == PrivacyEnhancedAlgorithms.None)
						{
							// A nonzero key ID with no algorithm is taken as an old index and
							// matched against KeyId. If no key matches, the path falls back to 0,
							// meaning no key.
							var matchedKey = m_privacy.PrivacyKeys.Find(k => k.KeyId == path.PrivacyKeyId);
							path.PrivacyKeyId = matchedKey != null ? matchedKey.FullId : 0;
						}

						m_audioPaths.Add(path);
					}
				}

				m_allowBilling = System.Boolean.Parse(Common.XmlHelper.GetAttributeValue(node, "AllowAirtime", m_allowBilling.ToString()));

				System.Xml.XmlElement reservesNode = node.SelectSingleNode("Reserves") as System.Xml.XmlElement;
				if (reservesNode != null)
				{
					// Only element children named Reserve are read, and each one becomes a new
					// reserve instance through the reserve constructor. They are appended to the
					// current list.
					foreach (System.Xml.XmlNode reserveNode in reservesNode.SelectNodes("Reserve"))
					{
						if (reserveNode is System.Xml.XmlElement reserveXmlElement)
						{
							StationInfoMototrboXRT reserve = new StationInfoMototrboXRT(true);
							reserve.Deserialize(reserveXmlElement);
							m_reserves.Add(reserve);
						}
					}
				}
			}
		}

		private bool m_isReserve = false;

		public bool IsReserve
		{
			get { return m_isReserve; }
		}

		private System.Collections.Generic.List<StationInfoMototrboXRT> m_reserves;

		public System.Collections.Generic.List<StationInfoMototrboXRT> Reserves
		{
			get { return m_reserves; }
		}

		/// <summary>
		/// The base merge always runs. Audio path runtime data is merged only when the source is
		/// also this type, pairing this list with the source's list.
		/// </summary>
		protected internal override void MergeRuntime(StationInfoCommon source)
		{
			base.MergeRuntime(source);

			StationInfoMototrboXRT src = source as StationInfoMototrboXRT;
			if (src == null) return;

			MergeAudioPathRuntime(m_audioPaths, src.m_audioPaths);
		}

		/// <summary>
		/// This is a lazy iterator, so nothing is computed until it is enumerated. An unused
		/// station yields nothing.
		/// </summary>
		public System.Collections.Generic.IEnumerable<UsedPortInfo> GetUsedPorts()
		{
			if (Used)
			{
				// Only used paths are counted, and the same count is also applied to every
				// reserve.
				int localPathCount = System.Linq.Enumerable.Count(AudioPaths, p => p.Used);

				// With LocalPort 0 the primary yields no ports, but the reserves below are still
				// checked.
				if (LocalPort != 0)
				{
					// The ports follow one another from LocalPort. For example, with LocalPort
					// 5000, a data service, 3 used paths and billing on, data gets 5000, voice
					// gets 5001 to 5003 as one range of 3, and the monitor gets 5004.
					int portOffset = 0;

					if (DataService != DataServiceTypes.None)
						yield return new UsedPortInfo(LocalPort + portOffset++, 1, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Data);

					if (localPathCount > 0)
					{
						yield return new UsedPortInfo(LocalPort + portOffset, localPathCount, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Voice);
						portOffset += localPathCount;
					}

					if (AllowBilling)
						yield return new UsedPortInfo(LocalPort + portOffset++, 1, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Monitor);
				}

				// Each used reserve with a nonzero local port repeats the primary's layout from
				// its own LocalPort. It uses the primary's DataService, AllowBilling and path
				// count, since a reserve stores none of these, and adds the reserve mode to each
				// description.
				foreach (StationInfoMototrboXRT reserve in Reserves)
				{
					if (reserve.Used && (reserve.LocalPort != 0))
					{
						int portOffset = 0;

						if (DataService != DataServiceTypes.None)
							yield return new UsedPortInfo(reserve.LocalPort + portOffset++, 1, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Data + " " + Properties.Resources.ServiceMode_Reserve);

						if (localPathCount > 0)
						{
							yield return new UsedPortInfo(reserve.LocalPort + portOffset, localPathCount, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Voice + " " + Properties.Resources.ServiceMode_Reserve);
							portOffset += localPathCount;
						}

						if (AllowBilling)
							yield return new UsedPortInfo(reserve.LocalPort + portOffset++, 1, System.Net.Sockets.ProtocolType.Tcp, System.String.Empty, Properties.Resources.ServiceType_XRT + " '" + Name + "' " + Properties.Resources.ServiceType_Monitor + " " + Properties.Resources.ServiceMode_Reserve);
					}
				}
			}
		}
	}
}
