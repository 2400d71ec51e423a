/*
 * Holds the settings of one slot of a repeater station: local and remote UDP endpoints, call and
 * encryption flags, radio groups and volume. It supports XML save and load and a runtime merge.
 * The slot number is fixed at construction. The IsDataRadio flag decides the shape of the XML: for
 * a data radio only the attributes are written and read, and the RadioConfig and Volume elements
 * are left out on save and ignored on load. The owning station's GetUsedPorts reads LocalPort and
 * LocalAddress from here.
 */
using System.Collections.Generic;
using System.Net;
using BelneLin.Common;

namespace BelneLin.Status
{
	/// <summary>
	/// Класс, описывающий конфигурацию слота станции Motorola Mototrbo Selex, в том виде, как она
	/// хранится и используется в программе.
	/// </summary>
	public class StationInfoMototrboSelexSlot : StationInfoCommon
	{
		static private int C_VERSION = 1;

		private byte			m_slotId;

		/// <summary>
		/// Local and remote endpoints both default to loopback on port 6080, so two slots left at
		/// their defaults have the same local port.
		/// </summary>
		private int				m_localPort = 6080;
		private IPAddress		m_localAddress = IPAddress.Loopback;
		private int				m_remotePort = 6080;
		private IPAddress		m_remoteAddress = IPAddress.Loopback;
		private bool			m_isDataRadio;
		private bool			m_confirmDataCalls = true;
		private bool			m_confirmPrivateCalls = true;
		private bool			m_useEncryption;

		private RadioModeConfig	m_radioConfig = new RadioModeConfig();
		private VolumeInfo		m_volume = new VolumeInfo();

		public StationInfoMototrboSelexSlot(byte slotId)
		{
			m_slotId = slotId;
			// AllowImpoliteAccess is not stored in the XML, so Deserialize sets it to true again
			// after reading RadioConfig.
			RadioConfig.AllowImpoliteAccess = true;
		}

		public byte SlotId
		{
			get { return m_slotId; }
		}

		public int LocalPort
		{
			get { return m_localPort; }
			set { m_localPort = value; }
		}

		public IPAddress LocalAddress
		{
			get { return m_localAddress; }
			set { m_localAddress = value; }
		}

		public int RemotePort
		{
			get { return m_remotePort; }
			set { m_remotePort = value; }
		}

		public IPAddress RemoteAddress
		{
			get { return m_remoteAddress; }
			set { m_remoteAddress = value; }
		}

		public bool IsDataRadio
		{
			get { return m_isDataRadio; }
			set { m_isDataRadio = value; }
		}

		public bool ConfirmDataCalls
		{
			get { return m_confirmDataCalls; }
			set { m_confirmDataCalls = value; }
		}

		public bool ConfirmPrivateCalls
		{
			get { return m_confirmPrivateCalls; }
			set { m_confirmPrivateCalls = value; }
		}

		public bool UseEncryption
		{
			get { return m_useEncryption; }
			set { m_useEncryption = value; }
		}

		public RadioModeConfig RadioConfig
		{
			get { return m_radioConfig; }
		}

		public VolumeInfo Volume
		{
			get { return m_volume; }
		}

		public override void Serialize(System.Xml.XmlElement node)
		{
			base.Serialize(node);

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalAddress", m_localAddress.ToString());
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "RemoteAddress", m_remoteAddress.ToString());
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "RemotePort", m_remotePort);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfirmDataCalls", m_confirmDataCalls);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfirmPrivateCalls", m_confirmPrivateCalls);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseEncryption", m_useEncryption);

			// Radio groups, TransmitStartAlways and volume are written only when the slot is not a
			// data radio. For a data radio they stay in memory but are absent from the XML.
			if(!m_isDataRadio)
			{
				//
				// Radio Config
				//
				System.Xml.XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
				System.Xml.XmlElement radioGroupsNode=XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "RadioGroups");
				// Each group becomes its own RadioGroup element, with the number in a RadioID
				// attribute. An empty list still writes an empty RadioGroups element.
				foreach(long radioGroup in m_radioConfig.RadioGroups)
				{
					System.Xml.XmlElement radioGroupNode = XmlHelper.AppendElement(node.OwnerDocument, radioGroupsNode, "RadioGroup");
					XmlHelper.AppendAttribute(node.OwnerDocument, radioGroupNode, "RadioID", radioGroup);
				}
				XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
				System.Xml.XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
				m_volume.Serialize(volumeNode);
			}
		}

		public override void Deserialize(System.Xml.XmlElement node)
		{
			base.Deserialize(node);

			int cVer = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
			// IPAddress.Parse reads the text form that ToString wrote in Serialize, so addresses
			// round-trip; text that is not an address makes it throw.
			m_localAddress = IPAddress.Parse(XmlHelper.GetAttributeValue(node, "LocalAddress", m_localAddress.ToString()));
			m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
			m_remoteAddress = IPAddress.Parse(XmlHelper.GetAttributeValue(node, "RemoteAddress", m_remoteAddress.ToString()));
			m_remotePort = int.Parse(XmlHelper.GetAttributeValue(node, "RemotePort", m_remotePort.ToString()));
			// IsDataRadio is read with no default value, unlike the attributes around it. It must
			// be set before the check below decides whether RadioConfig and Volume are read.
			m_isDataRadio = bool.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio"));
			m_confirmDataCalls = bool.Parse(XmlHelper.GetAttributeValue(node, "ConfirmDataCalls", m_confirmDataCalls.ToString()));
			m_confirmPrivateCalls = bool.Parse(XmlHelper.GetAttributeValue(node, "ConfirmPrivateCalls", m_confirmPrivateCalls.ToString()));
			m_useEncryption = bool.Parse(XmlHelper.GetAttributeValue(node, "UseEncryption", m_useEncryption.ToString()));

			// For a data radio, the radio groups and volume keep the values they had before the
			// load.
			if(!m_isDataRadio)
			{
				//
				// Radio Config
				//
				System.Xml.XmlElement radioConfigNode = (System.Xml.XmlElement)node.SelectSingleNode("RadioConfig");
				if (radioConfigNode != null)
				{
					// The group list is rebuilt and replaces the array as a whole. A RadioConfig
					// element without RadioGroups leaves an empty array, while no RadioConfig
					// element at all keeps the old groups.
					List<long> radioGroups = new List<long>();
					System.Xml.XmlElement radioGroupsNode = (System.Xml.XmlElement)radioConfigNode.SelectSingleNode("RadioGroups");
					if (radioGroupsNode != null)
					{
						foreach (System.Xml.XmlElement radioGroupNode in radioGroupsNode.SelectNodes("RadioGroup"))
						{
							// RadioID is read with no default and parsed as long, matching the
							// long values Serialize writes.
							radioGroups.Add(long.Parse(XmlHelper.GetAttributeValue(radioGroupNode, "RadioID")));
						}
					}
					m_radioConfig.RadioGroups = radioGroups.ToArray();
					m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
					m_radioConfig.AllowImpoliteAccess = true;
				}

				//
				// Volume
				//
				System.Xml.XmlElement volumeNode = node.SelectSingleNode("Volume") as System.Xml.XmlElement;
				if (volumeNode != null)
					m_volume.Deserialize(volumeNode);
			}
		}

		/// <summary>
		/// Объединение с другой модификацией. Определяет все ли изменения есть в заданном
		/// объекте. При необходимости затирает данные в current.
		/// </summary>
		protected internal override void MergeRuntime(StationInfoCommon source)
		{
			base.MergeRuntime(source);

			StationInfoMototrboSelexSlot source2 = source as StationInfoMototrboSelexSlot;
			if (source2 == null)
				return;

			// After the base merge, volume goes through Update and the radio settings through
			// their own MergeRuntime. The address, port and flag fields are not merged here, and a
			// source of another type stops after the base part.
			m_volume.Update(source2.Volume);
			m_radioConfig.MergeRuntime(source2.m_radioConfig);
		}
	}
}
