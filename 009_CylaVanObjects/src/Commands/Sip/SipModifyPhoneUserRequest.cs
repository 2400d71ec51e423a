/*
 * Asks for one phone user change, written as an action byte followed by the contact's bytes;
 * Deserialize reads them in the same order into a new contact.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Network;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipModifyPhoneUserRequest : RequestBase
	{
		private ChangeAction m_action = ChangeAction.ActionAdded;
		private SipContact m_contact;

		public override CommandEnum Command => CommandEnum.CmdSipModifyPhoneUser;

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
			// Contact must be assigned before serializing; it starts unset.
			m_contact.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			m_action = (ChangeAction)reader.ReadByte();
			m_contact = new SipContact();
			m_contact.Deserialize(reader);
		}
	}
}
