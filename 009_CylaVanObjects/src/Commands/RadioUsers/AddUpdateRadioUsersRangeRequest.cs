/*
 * Sends a batch of radio users to be added or updated. The whole payload is the RadioUsers list,
 * which is handed to list-level Serialize and Deserialize extension helpers, so both sides must
 * use the same helpers.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Authorization;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.RadioUsers
{
    /// <inheritdoc/>
    public class AddUpdateRadioUsersRangeRequest : RequestBase
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AddUpdateRadioUsersRangeRequest() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="radioUsers">Список пользователей</param>
        public AddUpdateRadioUsersRangeRequest(IEnumerable<RadioUser> radioUsers)
        {
            // List.AddRange throws ArgumentNullException if radioUsers is null. An empty sequence
            // gives an empty batch.
            RadioUsers.AddRange(radioUsers);
        }

        public override CommandEnum Command => CommandEnum.AddUpdateRadiousersRange;

        /// <summary>
        /// Список пользователей
        /// </summary>
        public List<RadioUser> RadioUsers = new List<RadioUser>();

        public override void Serialize(BinaryWriter writer)
        {
            // Writing goes through the list extension helper, not per-user code in this class.
            RadioUsers.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads into the field's existing list instance through the matching helper.
            RadioUsers.Deserialize(reader);
        }
    }
}
