/*
 * Defines the phone redirect messages: an empty query, a response that frames SipRedirect entries
 * as a ushort count followed by each entry's bytes, and a change event that packs one action byte
 * and one redirect. The event's reader constructor and Render use the same byte order, so one
 * side's output can be fed to the other.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Sip;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipGetPhoneRedirectsRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.CmdSipGetPhoneRedirects;

		public override void Serialize(BinaryWriter writer)
		{
            
		}

		public override void Deserialize(BinaryReader reader)
		{
			
		}
	}

	public class SipGetPhoneRedirectsResponse : ResponseBase
	{
		/// <summary>
		/// The list is readonly and exposed directly; callers fill PhoneRedirects before
		/// serializing instead of replacing it.
		/// </summary>
		private readonly List<SipRedirect> m_phoneRedirects = new List<SipRedirect>(); 
		
		public List<SipRedirect> PhoneRedirects => m_phoneRedirects;

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write((ushort) m_phoneRedirects.Count);
			foreach (var u in m_phoneRedirects)
				u.Serialize(writer);
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			// Clearing first keeps a reused response from appending to entries it read earlier.
			m_phoneRedirects.Clear();
			var c = reader.ReadUInt16();
			for (var i = 0; i < c; i++)
			{
				var u = new SipRedirect();
				u.Deserialize(reader);
				m_phoneRedirects.Add(u);
			}
		}
	}

	public class SipPhoneRedirectChangedEvent
	{
		private ChangeAction m_action;
		private SipRedirect m_redirect;

		public SipPhoneRedirectChangedEvent(ChangeAction action, SipRedirect redirect)
		{
			m_action = action;
			m_redirect = redirect;
		}

		/// <summary>
		/// Reads the layout Render writes: one action byte, then the redirect's own serialized
		/// bytes.
		/// </summary>
		public SipPhoneRedirectChangedEvent(BinaryReader reader)
		{
			m_action = (ChangeAction)reader.ReadByte();
			m_redirect = new SipRedirect();
			m_redirect.Deserialize(reader);
		}

		public ChangeAction Action => m_action;

		public SipRedirect Redirect => m_redirect;

		/// <summary>
		/// Returns a fresh array whose first byte is the action, followed by the redirect's bytes.
		/// The redirect must be set, since it is serialized without a check.
		/// </summary>
		public byte[] Render()
		{
			using (var s = new MemoryStream())
			{
				var writer = new BinaryWriter(s);
				writer.Write((byte)m_action);
				m_redirect.Serialize(writer);

				return s.ToArray();
			}
		}
	}
}
