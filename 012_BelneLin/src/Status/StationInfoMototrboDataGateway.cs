/*
 * Holds the connection settings of a station reached over IP (address, port, a local flag and a
 * Windows service name) and stores them as XML attributes after the base class has written or read
 * its own part.
 */
using System.Net;

namespace BelneLin.Status
{
	public class StationInfoMototrboDataGateway : StationInfoCommon
	{
		private bool m_isLocal = true;
		private IPAddress m_address = IPAddress.Parse(@"192.168.10.2");
		private int m_port = 5000;
		private string m_windowsServiceName = string.Empty;

		public bool IsLocal
		{
			get
			{
				return m_isLocal;
			}
			set
			{
				m_isLocal = value;
			}
		}

		public IPAddress Address
		{
			get
			{
				return m_address;
			}
			set
			{
				m_address = value;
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

		public string WindowsServiceName
		{
			get
			{
				return m_windowsServiceName;
			}
			set
			{
				m_windowsServiceName = value;
			}
		}

		#region ISerializable

		public override void Serialize(System.Xml.XmlElement node)
		{
			base.Serialize(node);

			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsLocal", m_isLocal);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_address);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);

			// The service name is written only for a local station whose name is not blank, so a
			// remote station never saves this attribute.
			if (m_isLocal && !string.IsNullOrWhiteSpace(m_windowsServiceName))
			{
				Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "WindowsServiceName", m_windowsServiceName);
			}
		}

		public override void Deserialize(System.Xml.XmlElement node)
		{
			base.Deserialize(node);

			// IsLocal is parsed first because the service-name branch below depends on it, and
			// each Parse call throws on text it cannot read.
			m_isLocal = bool.Parse(Common.XmlHelper.GetAttributeValue(node, "IsLocal", m_isLocal.ToString()));
			m_address = IPAddress.Parse(Common.XmlHelper.GetAttributeValue(node, "IPAddress", m_address.ToString()));
			m_port = int.Parse(Common.XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));

			// A remote station always ends up with an empty service name, whatever the XML holds.
			if (m_isLocal)
			{
				m_windowsServiceName = Common.XmlHelper.GetAttributeValue(node, "WindowsServiceName", string.Empty);
			}
			else
				m_windowsServiceName = string.Empty;
		}

		#endregion
	}
}
