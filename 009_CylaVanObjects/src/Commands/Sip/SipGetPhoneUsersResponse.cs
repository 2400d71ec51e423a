/*
 * Carries the phone user list as SipContact entries, written as a ushort count followed by each
 * contact's bytes and read back in the same order.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Sip;
using System.Linq;


namespace CylaVan.Objects.Commands.Sip
{
	public class SipGetPhoneUsersResponse : ResponseBase
	{
		private readonly List<SipContact> m_phoneUsers = new List<SipContact>(); 
		
		public List<SipContact> PhoneUsers => m_phoneUsers;

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write((ushort) m_phoneUsers.Count);
			foreach (var u in m_phoneUsers)
				u.Serialize(writer);
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			// The list is emptied before reading, so a reused instance does not keep users from an
			// earlier read.
			m_phoneUsers.Clear();
			var c = reader.ReadUInt16();
			for (var i = 0; i < c; i++)
			{
				var u = new SipContact();
				u.Deserialize(reader);
				m_phoneUsers.Add(u);
			}
		}
	}
}
