/*
 * Asks for one phone alias change and defines the matching change event. Both write an action byte
 * followed by the contact's serialized bytes, so the request and the event share one payload
 * layout.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Network;
using System.Linq;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipModifyPhoneAliasRequest : RequestBase
	{
		/// <summary>
		/// New requests default to adding an alias unless Action is set.
		/// </summary>
		private ChangeAction m_action = ChangeAction.ActionAdded;
		private SipContact m_contact;

		public override CommandEnum Command => CommandEnum.CmdSipModifyPhoneAlias;

		public ChangeAction Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public SipContact Contact
		{
			get { return m_contact; }
			set { m_contact = value; }
		}

		public override void Serialize(BinaryWriter writer)
		{
			writer.Write((byte)m_action);
			// Contact has no default and must be assigned before serializing.
			m_contact.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			// The action byte must be read before the contact, mirroring the write order.
			m_action = (ChangeAction)reader.ReadByte();
			m_contact = new SipContact();
			m_contact.Deserialize(reader);
		}
	}

	public class SipPhoneAliasChangedEvent
	{
		private ChangeAction m_action;
		private SipContact m_contact;

		public SipPhoneAliasChangedEvent(ChangeAction action, SipContact contact)
		{
			m_action = action;
			m_contact = contact;
		}

		/// <summary>
		/// Rebuilds an event from the layout Render produces: action byte first, then the contact.
		/// </summary>
		public SipPhoneAliasChangedEvent(BinaryReader reader)
		{
			m_action = (ChangeAction)reader.ReadByte();
			m_contact = new SipContact();
			m_contact.Deserialize(reader);
		}

		public ChangeAction Action => m_action;

		public SipContact Contact => m_contact;

		public byte[] Render()
		{
			using (var s = new MemoryStream())
			{
				var writer = new BinaryWriter(s);
				writer.Write((byte)m_action);
				m_contact.Serialize(writer);

				return s.ToArray();
			}
		}
	}
}
