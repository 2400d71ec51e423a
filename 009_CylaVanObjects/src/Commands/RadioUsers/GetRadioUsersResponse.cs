/*
 * Response carrying all radio users. It is written as an Int32 count followed by each user's own
 * serialized form, and read back using that count.
 */
using System.Collections.Generic;
using System.IO;

using CylaVan.Objects.Authorization;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.RadioUsers
{
	/// <summary>Сообщение, содержащее список всех Radio Users.</summary>
    public class GetRadioUsersResponse : ResponseBase
	{
		#region Public properties

        public List<RadioUser> Users
		{
			get { return m_users; }
			set { m_users = value; }
		}

		#endregion

		#region Private fields

        private List<RadioUser> m_users = new List<RadioUser>();

		#endregion

		#region Serialize and Deserialize

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write(m_users.Count);

            foreach (RadioUser user in m_users)
			{
				user.Serialize(writer);
			}
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			// Clearing first means a reused instance ends up holding only the users just read.
			m_users.Clear();

			int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i )
			{
                m_users.Add(new RadioUser(reader));
			}
		}
		#endregion
	}
}
