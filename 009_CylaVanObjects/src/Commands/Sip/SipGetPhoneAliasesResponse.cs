/*
 * Carries the phone alias list as SipContact entries, framed as a ushort count followed by each
 * contact's own bytes. Reading clears the list first, so a reused instance holds only what it last
 * read.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipGetPhoneAliasesResponse : ResponseBase
	{
		private readonly List<SipContact> m_phoneAliases = new List<SipContact>();

		public List<SipContact> PhoneAliases => m_phoneAliases;

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write((ushort) m_phoneAliases.Count);
			foreach (var p in m_phoneAliases)
				p.Serialize(writer);
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			m_phoneAliases.Clear();
			var c = reader.ReadUInt16();
			// The loop runs exactly the count just read, and each contact consumes its own bytes
			// from the shared reader.
			for (var i = 0; i < c; i++)
			{
				var p = new SipContact();
				p.Deserialize(reader);
				m_phoneAliases.Add(p);
			}
		}
	}
}
