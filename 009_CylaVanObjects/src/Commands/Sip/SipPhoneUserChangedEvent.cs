/*
 * Describes a change to one phone user as an action plus a contact. It is either built from values
 * or read from a reader, and Render produces the byte form that the reader constructor consumes.
 */
using System.IO;
using System.Linq;
using CylaVan.Objects.Sip;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipPhoneUserChangedEvent
	{
		private ChangeAction m_action;
		private SipContact m_contact;

		public SipPhoneUserChangedEvent(ChangeAction action, SipContact contact)
		{
			m_action = action;
			m_contact = contact;
		}

		public SipPhoneUserChangedEvent(BinaryReader reader)
		{
			m_action = (ChangeAction)reader.ReadByte();
			m_contact = new SipContact();
			m_contact.Deserialize(reader);
		}

		public ChangeAction Action => m_action;

		public SipContact Contact => m_contact;

		/// <summary>
		/// Output is one action byte followed by the contact's bytes; Contact must not be null.
		/// </summary>
		public byte[] Render()
		{
			using (var s = new MemoryStream())
			{
				var writer = new BinaryWriter(s);
				writer.Write((byte) m_action);
				m_contact.Serialize(writer);

				return s.ToArray();
			}
		}
	}
}
