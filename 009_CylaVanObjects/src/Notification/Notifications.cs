/*
 * Holds which notification channels (dispatchers, email, SMS) are switched on and the integer IDs
 * to notify on each, and converts that state to and from two formats: a binary form through
 * Serialize/Deserialize and an XML string through SerializeXml/DeserializeXml. The copy
 * constructor reuses the binary pair, so any field added must be written and read in both to
 * survive cloning. The three lists are created once and only changed in place.
 */
using BelneLin.Common;
using BelneLin.Helpers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace CylaVan.Objects.Notification
{
	public class Notifications : ISerializableObject
	{
		private bool m_enableDispatchers;
		/// <summary>
		/// Readonly and handed out directly by Dispatchers, so callers add or remove IDs on this
		/// same list rather than assigning a new one.
		/// </summary>
		private readonly List<int> m_dispatchers = new List<int>();
		private bool m_enableEmail;
		private readonly List<int> m_emails = new List<int>();
		private bool m_enableSms;
		private readonly List<int> m_sms = new List<int>();

		#region Constructors

		/// <summary>
		/// Public default constructor
		/// </summary>
		public Notifications()
		{ }

		/// <summary>
		/// A public constructor for a cloned object
		/// </summary>
		/// <param name="source">Source object to clone</param>
		public Notifications(Notifications source)
		{
			// Clones by writing source to an in-memory buffer and reading it back into this fresh
			// instance, so the copy fills its own lists rather than sharing the source's.
			using (MemoryStream writerStream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(writerStream)) 
				{
					source.Serialize(writer);
					// Rewind to the start; without it the reader would begin at the end of what
					// was just written.
					writerStream.Seek(0, SeekOrigin.Begin);
					BinaryReader reader = new BinaryReader(writerStream);
					Deserialize(reader);
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or Sets Trigger to dispatchers
		/// </summary>
		public bool EnableDispatchers
		{
			get { return m_enableDispatchers; }
			set { m_enableDispatchers = value; }
		}

		/// <summary>
		/// Gets List of dispatchers to trigger
		/// </summary>
		public List<int> Dispatchers
		{
			get { return m_dispatchers; }
		}

		/// <summary>
		/// Gets or Set trigger email
		/// </summary>
		public bool EnableEmail
		{
			get { return m_enableEmail; }
			set { m_enableEmail = value; }
		}

		/// <summary>
		/// Gets List of email to trigger
		/// </summary>
		public List<int> Emails
		{
			get { return m_emails; }
		}

		/// <summary>
		/// Gets or Set trigger sms
		/// </summary>
		public bool EnableSms
		{
			get { return m_enableSms; }
			set { m_enableSms = value; }
		}

		/// <summary>
		/// Gets list of sms to trigger
		/// </summary>
		public List<int> Sms
		{
			get { return m_sms; }
		}

		#endregion

		#region ISerialable Members

		/// <summary>
        /// Serialize the object
        /// </summary>
        /// <param name="writer">IO Stream writer</param>
        public void Serialize(BinaryWriter writer)
        {
			// Three flags, then three lists; Deserialize reads in exactly this order, so both must
			// change together.
			writer.Write(m_enableDispatchers);
			writer.Write(m_enableEmail);
			writer.Write(m_enableSms);
            m_dispatchers.Serialize(writer);
            m_emails.Serialize(writer);
            m_sms.Serialize(writer);
		}

        /// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="reader">IO Stream reader</param>
        public void Deserialize(BinaryReader reader)
        {
            m_enableDispatchers = reader.ReadBoolean();
            m_enableEmail = reader.ReadBoolean();
            m_enableSms = reader.ReadBoolean();
            m_dispatchers.Deserialize(reader);
            m_emails.Deserialize(reader);
            m_sms.Deserialize(reader);
        }

		#endregion

		/// <summary>
		/// Serialize to xml
		/// </summary>
		public string SerializeXml()
		{
			// For dispatcher ID 7 alone this produces <Root><Dispatchers
			// enable="true"><dispatcher>7</dispatcher></Dispatchers><Emails enable="false" /><SMS
			// enable="false" /></Root>.
			XElement root = new XElement("Root");

			XElement dispatchers = new XElement("Dispatchers");
			root.Add(dispatchers);
			dispatchers.SetAttributeValue("enable", m_enableDispatchers);
			foreach (int dispatcher in m_dispatchers)
				dispatchers.Add(new XElement("dispatcher", dispatcher));

			XElement emails = new XElement("Emails");
			root.Add(emails);
			emails.SetAttributeValue("enable", m_enableEmail);
			foreach (int email in m_emails)
				emails.Add(new XElement("email", email));

			XElement sms = new XElement("SMS");
			root.Add(sms);
			sms.SetAttributeValue("enable", m_enableSms);
			foreach (int SMSId in m_sms)
				sms.Add(new XElement("sms", SMSId));

			return root.ToString();
		}

		/// <summary>
		/// Load xml and deserialize properties
		/// </summary>
		public void DeserializeXml(string xml)
		{
			// Lists are emptied so the result holds only IDs from this XML, but the flags are not
			// reset and keep their prior values for any section or attribute the XML lacks.
			m_dispatchers.Clear();
			m_emails.Clear();
			m_sms.Clear();

			// An empty string leaves all lists empty and the flags untouched.
			if (xml == string.Empty)
				return;

			XElement root = XElement.Parse(xml);

			XElement dispatchers = root.XPathSelectElement("/Dispatchers");
			if (dispatchers!=null)
			{
				XAttribute xmlEnable = dispatchers.Attribute("enable");
				if (xmlEnable != null)
				{
					bool enable;
					// A failed parse leaves enable false, so enable="yes" switches the channel
					// off; "True" and "true" both parse.
					bool.TryParse(xmlEnable.Value, out enable);
					m_enableDispatchers = enable;
				}

				// Takes every non-element descendant, meaning text anywhere under the section, so
				// <dispatcher>12</dispatcher> yields 12; text that is not an integer, such as
				// "abc", is skipped.
				foreach (XNode childNode in dispatchers.DescendantNodes().Where(e => !(e is XElement)))
				{
					int dispatcher;
					if (int.TryParse(childNode.ToString(), out dispatcher))
						m_dispatchers.Add(dispatcher);
				}
			}

			// Same handling as the dispatchers section: attribute to flag, integer text to list.
			XElement emails = root.XPathSelectElement("/Emails");
			if (emails!=null)
			{
				XAttribute xmlEnable = emails.Attribute("enable");
				if (xmlEnable != null)
				{
					bool enable;
					bool.TryParse(xmlEnable.Value, out enable);
					m_enableEmail = enable;
				}

				foreach (XNode childNode in emails.DescendantNodes().Where(e => !(e is XElement)))
				{
					int email;
					if (int.TryParse(childNode.ToString(), out email))
						m_emails.Add(email);
				}
			}

			XElement sms = root.XPathSelectElement("/SMS");
			if (sms!=null)
			{
				XAttribute xmlEnable = sms.Attribute("enable");
				if (xmlEnable != null)
				{
					bool enable;
					bool.TryParse(xmlEnable.Value, out enable);
					m_enableSms = enable;
				}

				foreach (XNode childNode in sms.DescendantNodes().Where(e => !(e is XElement)))
				{
					int id;
					if (int.TryParse(childNode.ToString(), out id))
						m_sms.Add(id);
				}
			}
		}
	}
}
