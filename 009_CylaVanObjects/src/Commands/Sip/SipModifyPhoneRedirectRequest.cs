/*
 * Asks for one phone redirect change: an action byte, defaulting to added, followed by the
 * redirect's serialized bytes, read back in that same order.
 */
using System;
using System.IO;
using CylaVan.Objects.Sip;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipModifyPhoneRedirectRequest : RequestBase
	{
		private ChangeAction m_action = ChangeAction.ActionAdded;
		private SipRedirect m_redirect;

		public override CommandEnum Command => CommandEnum.CmdSipModifyPhoneRedirect;

		public ChangeAction Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public SipRedirect Redirect
		{
			get { return m_redirect; }
			set { m_redirect = value; }
		}

		public override void Serialize(BinaryWriter writer)
		{
			writer.Write((byte)m_action);
			// Redirect has no default and must be assigned before this call.
			m_redirect.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			m_action = (ChangeAction)reader.ReadByte();
			m_redirect = new SipRedirect();
			m_redirect.Deserialize(reader);
		}
	}
}
