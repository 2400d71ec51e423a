/*
 * Request to delete a radio user. It carries the whole RadioUser, written with the user's own
 * Serialize and rebuilt with the RadioUser(BinaryReader) constructor.
 */
using System.IO;

using CylaVan.Objects.Authorization;
using BelneLin.Network;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.RadioUsers
{
	/// <summary>Сообщение на удаление пользователя.</summary>
    public class DeleteRadioUserRequest : RequestBase
	{
		#region Private fields

		/// <summary>Radio User instance to delete.</summary>
        private RadioUser m_radioUser;

		#endregion

		#region Public fields

		public override CommandEnum Command { get { return CommandEnum.DeleteRadioUser; } }

		#endregion

		#region Constructor

		public DeleteRadioUserRequest() { }

        public DeleteRadioUserRequest(RadioUser user)
		{
			m_radioUser = user;
		}

		#endregion

		#region Public properties

		public RadioUser RadioUser
		{
			get { return m_radioUser; }
			set { m_radioUser = value; }
		}

		#endregion

		#region Public methods

		public override void Serialize(BinaryWriter writer)
		{
			// m_radioUser must be set before sending, since the default constructor leaves it
			// null.
			m_radioUser.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			m_radioUser = new RadioUser(reader);
		}

		#endregion
	}
}
