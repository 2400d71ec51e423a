/*
 * Request to add or update a radio user, with an optional list of logical groups. It is written as
 * the user, then a presence flag, then the list through its Serialize extension when present. A
 * null list and an empty list stay distinct across the round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Authorization;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.RadioUsers
{
	/// <summary>Сообщение на добавление/изменение пользователя.</summary>
    public class AddUpdateRadioUserRequest : RequestBase
	{
		#region Private fields

		/// <summary>Radio User instance to add/update.</summary>
        private RadioUser m_radioUser;
        /// <summary>List of the logical groups for ralio user.</summary>
        private List<Int32> m_logicalGroups;

		#endregion

		#region Public fields

		public override CommandEnum Command { get { return CommandEnum.AddUpdateRadiouser; } }

        #endregion

		#region Constructor

		public AddUpdateRadioUserRequest() { }

        /// <summary>
        /// When logicalGroups is omitted it stays null, and only the presence flag false goes on
        /// the wire.
        /// </summary>
        public AddUpdateRadioUserRequest(RadioUser user, List<Int32> logicalGroups = null)
		{
			m_radioUser = user;
			m_logicalGroups = logicalGroups;
		}

		#endregion

		#region Public properties

		public RadioUser RadioUser
		{
			get { return m_radioUser; }
			set { m_radioUser = value; }
		}

        public List<Int32> LogicalGroups
		{
			get { return m_logicalGroups; }
		}

		#endregion

		#region Public methods

		public override void Serialize(BinaryWriter writer)
		{
			m_radioUser.Serialize(writer);
			
            // The reader checks this flag. On false m_logicalGroups keeps its current value, which
            // is null after the default constructor.
            writer.Write(m_logicalGroups != null);
			if(m_logicalGroups != null) m_logicalGroups.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			m_radioUser = new RadioUser(reader);
			if(reader.ReadBoolean())
			{
                // A fresh list is created before it is filled, so any earlier list is replaced
                // rather than appended to.
                m_logicalGroups = new List<Int32>();
				m_logicalGroups.Deserialize(reader);
			}
		}

		#endregion
    }
}
