/*
 * Request for the list of radio users with no payload. Only its Command identifies it.
 */
using System.IO;

using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.RadioUsers
{
	/// <summary>Сообщение получение списка пользователе</summary>
    public class GetRadioUsersRequest : RequestBase
	{
		public override CommandEnum Command { get { return CommandEnum.RequestRadioUser; } }
		public override void Serialize(BinaryWriter writer) { }
		public override void Deserialize(BinaryReader reader) { }
	}
}
